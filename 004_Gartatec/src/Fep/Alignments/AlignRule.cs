using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
	/// <summary>
	/// Base of the snapping rules: Align clears the last match and lets the rule move the point;
	/// GetConstraint gives the matched snap as a curve that other rules can intersect with.
	/// </summary>
	public abstract class AlignRule
	{
		/// <summary>
		/// Snap distance in logical units (millimetres) for the rules without their own radius.
		/// </summary>
		public const double NearLength = 100;

		protected AlignRule()
		{
		}

		public virtual bool IsAligned { get; protected set; }

		/// <summary>
		/// A disabled rule leaves the point as it is and never aligns.
		/// </summary>
		public bool Enable { get; set; } = true;

		public static AlignRule operator |(AlignRule rule1, AlignRule rule2)
		{
			return new OrRule(rule1, rule2);
		}

		public static AlignRule operator &(AlignRule rule1, AlignRule rule2)
		{
			return new AndRule(rule1, rule2);
		}

		public virtual void Reset()
		{
			this.IsAligned = false;
		}

		public Point2d Align(Point2d point)
		{
			this.Reset();
			if (!this.Enable)
				return point;
			return this.DoAlign(point);
		}

		/// <summary>
		/// Aligns the point and gives the constraint of the match, or null when nothing matched.
		/// </summary>
		public virtual AlignConstraint GetConstraint(Point2d point)
		{
			Point2d alignedPoint = this.Align(point);

			if (!this.IsAligned)
				return null;

			return this.DoGetConstraint(alignedPoint);
		}

		protected abstract Point2d DoAlign(Point2d point);

		protected virtual AlignConstraint DoGetConstraint(Point2d point)
		{
			return null;
		}
	}
}
