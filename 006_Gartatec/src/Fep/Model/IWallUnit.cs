using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Enumeration for position type of wall unit in wall.
	/// </summary>
	public enum UnitInWallPosition
	{
		/// <summary>
		/// Inner edge of final wall section
		/// </summary>
		Inner = 0,

		/// <summary>
		/// Outer edge of final wall section.
		/// </summary>
		Outer = 1,

		/// <summary>
		/// Center line of final wall section.
		/// </summary>
		Center = 2,
	}

	/// <summary>
	/// Interface of wall unit
	/// </summary>
	public interface IWallUnit : IAreaShape, IPhotoShape, ILabelShape, ITextShape, ITrackableShape
	{
		/// <summary>
		/// Clone gives a new unit, while CopyFrom overwrites this one from rhs.
		/// </summary>
		IWallUnit Clone();
		void CopyFrom(IWallUnit rhs);

		double Width { get; set; }
		double Height { get; set; }

		/// <summary>
		/// Gets or sets whether accounting for floor area or not.
		/// It is true in default, but some low cabinet needs to set it to false.
		/// </summary>
		bool IgnoreFloorArea { get; set; }
		IFloorLine FloorLine { get; set; }
		double Position { get; set; }
		bool FromLeft { get; set; }
		/// <summary>
		/// Intervals are read through properties but written only through the Set methods.
		/// </summary>
		Interval IntervalOnFloorLine { get; }
		void SetIntervalOnFloorLine(Interval val);
		IFloorLine DockLine { get; set; }
		Interval IntervalOnDockLine { get; }
		void SetIntervalOnDockLine(Interval val);

		/// <summary>
		/// updates the regions of wall unit according to parent, floor line, and other properties.
		/// </summary>
		/// <returns>true or false meaning update rgn finish or not.</returns>
		bool Update();

		bool IsValidOnFloorLine { get; }
		/// <summary>
		/// ignoreRhs leaves one unit out of the check, and the default null leaves none out.
		/// </summary>
		bool IsCollidingOnFloorLine(IWallUnit ignoreRhs=null);

		/// <summary>
		/// Gets middle line position of wall unit.
		/// </summary>
		double MiddleLinePos { get; }

		/// <summary>
		/// Gets middle line as symbol origin of wall unit.
		/// </summary>
		Line2dObj GetMiddleLine();
	}
}
