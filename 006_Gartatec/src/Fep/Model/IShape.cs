using System.ComponentModel;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of model shape.
	/// </summary>
	public interface IShape : IXmlable, INotifyPropertyChanged
	{
		/// <summary>
		/// Gets shape type.
		/// </summary>
		ShapeType ShapeType { get; }

		/// <summary>
		/// Gets geometry type.
		/// </summary>
		GeoType GeoType { get; }

		/// <summary>
		/// Traverses this shape with an enumerator.
		/// </summary>
		bool Traverse(IShapeEnumerator se);

		/// <summary>
		/// Gets or sets parent shape.
		/// </summary>
		IShape Parent { get; set; }

		/// <summary>
		/// Gets model which contains this shape.
		/// </summary>
		IModel Model { get; }

		/// <summary>
		/// Gets or sets whether this shape has ever been in a model.
		/// </summary>
		bool EverInModel { get; set; }
	}

	/// <summary>
	/// enumration for model shape type.
	/// </summary>
	public enum ShapeType
	{
		/// <summary>
		/// Zero is the default for an unassigned enum field, so an uninitialised ShapeType reads as
		/// None.
		/// </summary>
		None = 0,

		/// <summary>
		/// Model shape.
		/// </summary>
		Model = 1,
		/// <summary>
		/// Layer shape.
		/// </summary>
		Layer = 2,
		/// <summary>
		/// Room shape.
		/// </summary>
		Room = 3,
		/// <summary>
		/// Floor shape.
		/// </summary>
		Floor = 4,
		/// <summary>
		/// Wall shape.
		/// </summary>
		Wall = 5,

		/// <summary>
		/// Wall layer line shape.
		/// </summary>
		WallLayerLine = 6,
		/// <summary>
		/// Wall layer split line shape.
		/// </summary>
		WallLayerSplitLine = 7,
		/// <summary>
		/// Wall layer shape.
		/// </summary>
		WallLayer = 8,
		/// <summary>
		/// Wall layer border shape.
		/// </summary>
		WallLayerBorder = 9,
		/// <summary>
		/// Wall layer region shape.
		/// </summary>
		WallLayerRegion = 10,

		/// <summary>
		/// Wall section shape.
		/// </summary>
		WallSection = 11,

		/// <summary>
		/// Door shape.
		/// </summary>
		Door = 12,
		/// <summary>
		/// Window shape.
		/// </summary>
		Window = 13,

		/// <summary>
		/// Floor line shape.
		/// </summary>
		FloorLine = 14,
		/// <summary>
		/// Floor arc shape.
		/// </summary>
		FloorArc = 15,

		/// <summary>
		/// Elevation shape.
		/// </summary>
		Elevation = 16,

		/// <summary>
		/// Note shape.
		/// </summary>
		TopNote = 17,

		/// <summary>
		/// TopHandwriting shape.
		/// </summary>
		TopHandwriting = 18,

		/// <summary>
		/// TopDimensioning shape.
		/// </summary>
		TopDimensioning = 19,

		/// <summary>
		/// Polyline shapes.
		/// </summary>
		SegmentLine = 20,
		/// <summary>
		/// Walk3DLine through DrawImage continue the polyline group begun by SegmentLine 20. Each
		/// keeps its explicit number so existing values keep their meaning.
		/// </summary>
		Walk3DLine = 21,
		PolyLine = 22,
		TopPolyLine = 23,
		Walk3dRoute = 24,
		DrawLine = 25,
		DrawRegion = 26,
		DrawImage = 27,

		/// <summary>
		/// Stair shapes.
		/// </summary>
		StairLine = 28,
		/// <summary>
		/// StairArc through Stairway continue the stair group begun by StairLine 28 and end at 33.
		/// </summary>
		StairArc = 29,
		StairStringer = 30,
		StairStep = 31,
		StairUnit = 32,
		Stairway = 33,

		/// <summary>
		/// TopElevation shape.
		/// </summary>
		TopElevation = 34,

		/// <summary>
		/// Several of these are sub-level forms of Top kinds: for example Note is 36 while TopNote
		/// is 17.
		/// </summary>
		Dimensioning = 35,
		Note = 36,
		Handwriting = 37,
		Table = 38,
		Cell = 39,
		CeilingLine = 40,
		CeilingArc = 41,
		Ceiling = 42,
		Highlighter = 43,
		TopHighlighter = 44,
		Markup = 45,
		TopMarkup = 46,

		/// <summary>
		/// Extended is ushort.MaxValue, 65535, far above the built-in kinds, so new built-in
		/// numbers can be added below it without clashing.
		/// </summary>
		Extended = ushort.MaxValue,
	}
}
