/*
 * Snaps a point onto the vertical or horizontal line through the first entry of Points whose X or
 * Y lies within NearLength, and keeps that entry in Corner for DoGetConstraint.
 */
using System.Collections.Generic;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
	public class CornerRule : AlignRule
	{
		public CornerRule()
		{
		}

		public IEnumerable<Point2d> Points { get; set; }

		public Point2d? Corner { get; private set; }

		#region Public

		public override void Reset()
		{
			base.Reset();
			this.Corner = null;
		}

		#endregion

		#region AlignRule

		protected override AlignConstraint DoGetConstraint(Point2d point)
		{
			// Corner is set only by a successful DoAlign; when Corner is null, .Value throws
			// InvalidOperationException.
			return new LineConstraint(this.Corner.Value, point);
		}

		protected override Point2d DoAlign(Point2d point)
		{
			Point2d alignedPoint = point;

			foreach (Point2d corner in this.Points)
			{
				if (this.AlignCorner(ref alignedPoint, corner))
				{
					this.Corner = corner;
					this.IsAligned = true;
					return alignedPoint;
				}
			}

			return alignedPoint;
		}

		#endregion

		#region Private

		private bool AlignCorner(ref Point2d point, Point2d corner)
		{
			double dx = System.Math.Abs(point.X - corner.X);
			double dy = System.Math.Abs(point.Y - corner.Y);

			// X is checked before Y, so a point near both lines snaps to the vertical one. Point
			// (10.5, 40) with corner (10, 0) gives (10, 40) when NearLength is at least 0.5.
			if (dx <= AlignRule.NearLength)
			{
				point = new Point2d(corner.X, point.Y);
				return true;
			}

			if (dy <= AlignRule.NearLength)
			{
				point = new Point2d(point.X, corner.Y);
				return true;
			}

			return false;
		}

		#endregion
	}
}
