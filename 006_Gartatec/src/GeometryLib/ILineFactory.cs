using Gartatec.Xmlable;

namespace Gartatec.GeometryLib
{
	/// <summary>
	/// Geometry line factory interface.
	/// </summary>
	public interface ILineFactory
	{
		Line2dAbs CreateLine(Point2d from, Point2d to);          // create line from two points
		/// <summary>
		/// The vector form gives a line with no end point, not a segment.
		/// </summary>
		Line2dAbs CreateLine(Point2d from, Vector2d vt);           // create infinite CreateLine from point and vt
		Line2dAbs CreateLine(Line2dAbs src);                     // copy CreateLine from src
		/// <summary>
		/// Three points fix a single circle, and onArc selects which of the two arcs between from
		/// and to is meant.
		/// </summary>
		Arc2dAbs CreateArc(Point2d from, Point2d to, Point2d onArc);// create arc from three points on it
		Arc2dAbs CreateArc(Arc2dAbs src);                        // copy arc from src
	}
}
