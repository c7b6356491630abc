/*
 * Tries rule1 first and uses rule2 only when rule1 does not align; rule2 receives the original
 * point, not rule1's output.
 */
using System;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
	public class OrRule : AlignRule
	{
		public OrRule(AlignRule rule1, AlignRule rule2)
		{
			if (rule1 == null)
				throw new ArgumentNullException();

			if (rule2 == null)
				throw new ArgumentNullException();

			this.rule1 = rule1;
			this.rule2 = rule2;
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

		#region AlignRule

		/// <summary>
		/// Reports aligned when either child is; the setter throws, so alignment state lives only
		/// in the children.
		/// </summary>
		public override bool IsAligned
		{
			get
			{
				return this.rule1.IsAligned || this.rule2.IsAligned;
			}
			protected set
			{
				throw new InvalidOperationException();
			}
		}

		public override void Reset()
		{
			this.rule1.Reset();
			this.rule2.Reset();
		}

		protected override Point2d DoAlign(Point2d point)
		{
			Point2d p = this.rule1.Align(point);

			if (this.rule1.IsAligned)
				return p;
			else
				return this.rule2.Align(point);
		}

		public override AlignConstraint GetConstraint(Point2d point)
		{
			// The constraint follows the same priority: rule1's when it has one, otherwise
			// rule2's, which may also be null.
			AlignConstraint constraint = this.rule1.GetConstraint(point);
			return constraint ?? rule2.GetConstraint(point);
		}

		#endregion
	}
}
