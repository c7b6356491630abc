/*
 * Snaps a point onto an infinite line through a side's From vertex of Polygon running along
 * Direction. It takes the first such line within NearLength and stores its vertex in Corner.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
	public class SeamRule : AlignRule
	{
		public SeamRule()
		{
		}

		#region Public

		// align to any line from this Polygon
		public Polygon2dObj Polygon { get; set; }

		public Vector2d Direction { get; set; }

		public Point2d? Corner { get; private set; }

		#endregion

		#region Public

		public override void Reset()
		{
			base.Reset();
			this.Corner = null;
		}

		#endregion

		#region AlignRule

		protected override Point2d DoAlign(Point2d point)
		{
			foreach (Line2dObj side in this.Polygon.Lines)
			{
				Point2d sideStart = side.From;
				Point2d rayEnd = sideStart + this.Direction;
				Point2d aligned = point;

				// Polygon must be set. The copy aligned receives the projected point, while point
				// stays untouched for testing the next side.
				if (GeoApiLine.Line_Infinite_Point_DistanceSqr(
					sideStart, rayEnd, ref aligned) <= AlignRule.NearLength * AlignRule.NearLength)
				{
					this.IsAligned = true;
					this.Corner = sideStart;
					return aligned;
				}
			}

			return point;
		}

		#endregion
	}
}
