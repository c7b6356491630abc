/*
 * Wall layers and wall layer lines both implement IWallLayerTreeNode and hang in one binary tree
 * of left and right children, which IWall reaches through LayerTreeRoot. Each line carries a
 * Position, an orientation, a container rectangle and split lines. Each layer carries a rectangle,
 * border lines grouped by side, and area regions.
 */
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using System.Collections.Generic;
using System.ComponentModel;

namespace Gartatec.Fep.Model
{
	public interface IWallLayer : IWallLayerTreeNode, IShape, IXmlable, INotifyPropertyChanged, IDelayUpdate
	{
		bool IsWallbaseLayer { get; }
		Rect2d LayerRect { get; }
		IEnumerable<IWallLayerBorder> BorderLines { get; }
		IList<IWallLayerBorder> LeftBorderLines { get; }
		IList<IWallLayerBorder> RightBorderLines { get; }
		IList<IWallLayerBorder> TopBorderLines { get; }
		IList<IWallLayerBorder> BottomBorderLines { get; }
		IList<IWallLayerRegion> Regions { get; }
		/// <summary>
		/// Sets the layer's geometry from a list of polygons and a rectangle in one call.
		/// </summary>
		void UpdateLayer(IList<Polygon2dObj> rgns, Rect2d rc);
	}

	public interface IWallLayerLine : IWallLayerTreeNode, IShape, IXmlable, INotifyPropertyChanged
	{
		double Position { get; set; }
		bool IsHorizontal { get; set; }
		bool IsWallbaseLine { get; }
		Rect2d ContainerRect { get; set; }
		IList<IWallLayerSplitLine> SplitLines { get; }
		void UpdateSplitLines(IList<Line2dObj> lines);
	}

	public interface IWallLayerTreeNode : IShape, IXmlable, INotifyPropertyChanged
	{
		/// <summary>
		/// A child may be either a line or a layer, since both implement this interface.
		/// </summary>
		IWallLayerLine ParentLine { get; set; }
		IWallLayerTreeNode LeftChild { get; set; }
		IWallLayerTreeNode RightChild { get; set; }
	}

	public interface IWallLayerRegion : IAreaShape
	{
		bool UpdateRegion(Polygon2dObj rgn);
	}
}
