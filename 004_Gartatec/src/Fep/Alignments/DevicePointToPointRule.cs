/*
 * Snaps to ReferencePoint within a radius given in device units, by delegating to an inner
 * PointToPointRule that holds the reference point and the alignment state.
 */
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
	public class DevicePointToPointRule : AlignRule
	{
		public DevicePointToPointRule()
		{
			this.Length = 24;
		}

		public Point2d? ReferencePoint
		{
			get { return this.rule.ReferencePoint; }
			set { this.rule.ReferencePoint = value; }
		}

		public float Length { get; set; }

		public Coordinate Coordinate { get; set; }

		public override void Reset()
		{
			this.rule.Reset();
		}

		public override bool IsAligned
		{
			get
			{
				return this.rule.IsAligned;
			}
		}

		private PointToPointRule rule = new PointToPointRule();

		protected override Point2d DoAlign(Point2d point)
		{
			// The radius is converted on every call, so it follows the current Coordinate, which
			// must be set beforehand.
			this.rule.Length = Coordinate.DeviceToLogical(this.Length);
			return this.rule.Align(point);
		}
	}
}
