/*
 * Snaps a point to a horizontal, vertical or diagonal direction from ReferencePoint by splitting
 * its angle into 22.5-degree sectors.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
	public class HorzVert45Rule : AlignRule
	{
		public static readonly HorzVert45Rule Instance = new HorzVert45Rule();

		public HorzVert45Rule()
		{
		}

		public Point2d? ReferencePoint { get; set; }

		protected override Point2d DoAlign(Point2d point)
		{
			if (!this.ReferencePoint.HasValue)
				return point;

			Point2d anchor = this.ReferencePoint.Value;
			Angle angle = new Angle(anchor, point);
			// % 8 folds opposite sectors together. A Degree of 42 gives 42 / 22.5 = 1.86,
			// truncated to 1, which takes the diagonal branch returning (point.X, anchor.Y + d).
			int idx = ((int)(angle.Degree / 22.5)) % 8;

			this.IsAligned = true;

			switch (idx)
			{
				case 0:
				case 7:
					return new Point2d(point.X, anchor.Y);
				case 3:
				case 4:
					return new Point2d(anchor.X, point.Y);
				default:
				{
					double d = point.X - anchor.X;

					switch (idx)
					{
						case 5:
						case 6:
							return new Point2d(point.X, anchor.Y - d);
						default:
							return new Point2d(point.X, anchor.Y + d);
					}
				}
			}
		}

		protected override AlignConstraint DoGetConstraint(Point2d point)
		{
			return new LineConstraint(this.ReferencePoint.Value, point);
		}
	}
}
