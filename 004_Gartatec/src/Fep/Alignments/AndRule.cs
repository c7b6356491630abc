/*
 * Combines two rules so a point satisfies both: rule1 gives one constraint and rule2 another, and
 * the result is their intersection. When one side gives no constraint, it falls back to rule2
 * alone or to rule1's aligned point.
 */
using System;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
	public class AndRule : AlignRule
	{
		public AndRule(AlignRule rule1, AlignRule rule2)
		{
			if (rule1 == null)
				throw new ArgumentNullException();

			if (rule2 == null)
				throw new ArgumentNullException();

			this.rule1 = rule1;
			this.rule2 = rule2;
			this.IsChaining = false;
		}

		private AlignRule rule1;
		public AlignRule Rule1
		{
			get { return rule1; }
		}

		private AlignRule rule2;
		public AlignRule Rule2
		{
			get { return rule2; }
		}

		public bool IsChaining { get; set; }

		public override void Reset()
		{
			rule1.Reset();
			rule2.Reset();
		}

		#region AlignRule

		/// <summary>
		/// Alignment state comes only from the two children. The setter throws, so nothing may
		/// assign IsAligned on this rule directly.
		/// </summary>
		public override bool IsAligned
		{
			get
			{
				return rule1.IsAligned || rule2.IsAligned;
			}
			protected set
			{
				throw new InvalidOperationException();
			}
		}

		protected override Point2d DoAlign(Point2d point)
		{
			AlignConstraint constraint1 = rule1.GetConstraint(point);

			if (constraint1 == null)
				return rule2.Align(point);

			// With IsChaining, rule2 builds its constraint from rule1's aligned point instead of
			// the raw input.
			Point2d startPoint = this.IsChaining ? constraint1.AlignedPoint : point;

			AlignConstraint constraint2 = rule2.GetConstraint(startPoint);

			if (constraint2 == null)
				return constraint1.AlignedPoint;

			Point2d? aligedPoint = constraint1.IntersectWith(constraint2);

			if (aligedPoint.HasValue)
				return aligedPoint.Value;
			else
			{
				// With no intersection, rule2 is reset and only rule1's aligned point is used.
				this.rule2.Reset();
				return constraint1.AlignedPoint;
			}
		}

		#endregion
	}
}
