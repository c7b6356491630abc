using System;
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of model layer.
	/// A model layer, not only thought the eyes can see, but also electromagnetic waves that are sensed by a variety of instruments.
	/// It contains rooms, stairs, notes and a variety of other physical components.
	/// </summary>
	public interface ILayer : IShape, Xmlable.IXmlable, System.ComponentModel.INotifyPropertyChanged, IDelayUpdate, ITrackableShape
	{
		/// <summary>
		/// Gets or sets name of layer.
		/// </summary>
		/// <example>
		/// layer.Name = "glass walls"
		/// string name = layer.Name
		/// </example>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets color of layer.
		/// </summary>
		/// <example>
		/// layer.Color = 0xffff0000
		/// uint color = layer.Color
		/// </example>
		uint Color { get; set; }

		/// <summary>
		/// Gets or sets the drawing size of layer, for finding appropriate background image, synchronizing 
		/// all layers' drawing sizes, scaling 3D model, etc.. 
		/// the drawing size is in millimeter.
		/// </summary>
		Size2d LayerSize { get; set; } // in mm

		/// <summary>
		/// Gets or sets (positive) duplication of layer.
		/// The duplication is used to create multi-history layer, such as floor 2 of previous remodeling design.
		/// </summary>
		int Duplication { get; set; }

		/// <summary>
		/// Gets or sets rect of initial viewing area (if the value is not null).
		/// </summary>
		Nullable<Rect2d> ViewArea { get; set; }

		/// <summary>
		/// Gets list of rooms which are in this layer.
		/// </summary>
		IList<IRoom> Rooms { get; }

		/// <summary>
		/// Gets list of top-level elevations which are in this layer.
		/// </summary>
		IList<ITopElevation> TopElevations { get; }

		/// <summary>
		/// Gets list of stairs which are in this layer.
		/// </summary>
		IList<IStairway> Stairs { get; }

		/// <summary>
		/// Gets list of the notes which are visible in this layer directly.
		/// </summary>
		IList<ITopNote> Notes { get; }
		/// <summary>
		/// Handwritings through Markups continue the per-kind lists above. Each is get-only, and
		/// AddTopLevel puts a top-level shape into the list that matches its kind.
		/// </summary>
		IList<ITopHandwriting> Handwritings { get; }
		IList<ITopDimensioning> Dimensions { get; }
		/// <summary>
		/// ITable is itself an ITopLevelShape, so a table also counts among TopLevelShapes.
		/// </summary>
		IList<ITable> Tables { get; }
		IList<ITopPolyLine> PolyLines { get; }
		/// <summary>
		/// IWalk3DRoute is both an IPolyLine and an ITopLevelShape, which is why routes sit in a
		/// top-level list of their own.
		/// </summary>
		IList<IWalk3DRoute> Walk3DRoutes { get; }
		IList<IDrawRegion> DrawRegions { get; }
		IList<IDrawImage> DrawImages { get; }
		/// <summary>
		/// Highlighters and Markups hold the top-level kinds: ShapeType numbers them TopHighlighter
		/// 44 and TopMarkup 46, beside the sub-level Highlighter 43 and Markup 45.
		/// </summary>
		IList<ITopHighlighter> Highlighters { get; }
		IList<ITopMarkup> Markups { get; }
		/// <summary>
		/// Gets count of all top-level shapes in this layer.
		/// </summary>
		int TopLevelShapesCount { get; }

		/// <summary>
		/// Gets list of all top-level shapes in this layer.
		/// </summary>
		IList<ITopLevelShape> TopLevelShapes { get; }

		/// <summary>
		/// Gets count of all top 3D level shapes in this layer.
		/// </summary>
		int TopLevel3DShapesCount { get; }

		/// <summary>
		/// Gets list of all top 3D level shapes in this layer.
		/// </summary>
		IList<ITopLevelShape> TopLevel3DShapes { get; }

		/// <summary>
		/// Put shape into top-level or sub-level, if shape is top-level, put it at the corresponding list in layer; otherwise put it into parent.
		/// </summary>
		/// <param name="ts"></param>
		void AddTopLevel(ITopLevelShape ts);

		/// <summary>
		/// Removes shape into top-level or sub-level, if shape is top-level, remove it from corresponding list in layer; otherwise remove it from parent.
		/// </summary>
		/// <param name="ts"></param>
		/// <returns></returns>
		bool RemoveTopLevel(ITopLevelShape ts);

		/// <summary>
		/// Move a top-level shape before or after another top-level shape.
		/// </summary>
		/// <param name="lhs">parameter that is used to
		/// appoint candiate top-level shape which is to be moved.</param>
		/// <param name="rhs">parameter that is used to
		/// appoint top-level shape which defines desired position.</param>
		/// <param name="before">boolean parameter used to
		/// appoint desired position at left side of <i>rhs</i> with false.</param>
		bool MoveTopLevel(ITopLevelShape lhs, ITopLevelShape rhs, bool before);

		/// <summary>
		/// Update all doors and windows belong to this layer.
		/// </summary>
		/// <param name="delay">boolean parameter, true for delaying updating, and false for updating immediately.</param>

		void UpdateDoorWindow(bool delay = true);
	}
}
