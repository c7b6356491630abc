using System;

namespace Gartatec.GeometryLib
{
	/// <summary>
	/// Pure Line Object without any tags(bPused and polygon index)
	/// </summary>
	public class Line2d : Line2dAbs
	{
		Point2d _ptFrom, _ptTo;

		#region Constructor
		public Line2d(Point2d from, Point2d to)
		{
			_ptFrom = from;
			_ptTo = to;
		}

		public Line2d(Point2d from, Vector2d vt)
		{
			_ptFrom = from;
			// To is computed once, so later changes to From do not move To.
			_ptTo = from + vt;
		}

		public Line2d(double fromX, double fromY, double toX, double toY)
		{
			_ptFrom = new Point2d(fromX, fromY);
			_ptTo = new Point2d(toX, toY);
		}

		/// <summary>
		/// Copies only the endpoints; no other state of rhs is carried over.
		/// </summary>
		public Line2d(Line2dAbs rhs)
		{
			_ptFrom = rhs.From;
			_ptTo = rhs.To;
		}
		#endregion

		#region Interface Methods
		/// <summary>
		/// From and To Point
		/// </summary>
		public override Point2d From
		{
			get { return _ptFrom; }
			set { _ptFrom = value; }
		}

		public override Point2d To
		{
			get { return _ptTo; }
			set { _ptTo = value; }
		}
		#endregion
	}//class Line2d
}
