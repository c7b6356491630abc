/*
 * Moves Shape by the drag vector from ReferencePoint to the point. If any moved vertex lands
 * within NearCornerLength of a vertex of a reference polygon, it shifts the result so the two
 * coincide and records that polygon and vertex.
 */
using System.Collections.Generic;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Alignments
{
	public class PolygonToPolygonCornerRule : AlignRule
	{
		public PolygonToPolygonCornerRule()
		{
		}

		#region Public

		public Polygon2dObj Shape { get; set; }

		public Point2d? ReferencePoint { get; set; }

		public IEnumerable<Polygon2dObj> ReferenceShapes { get; set; }

		public double NearCornerLength { get; set; }

		public Matrix2d Matrix2d { get; set; }

		public Polygon2dObj Polygon { get; private set; }

		public Point2d? Corner { get; private set; }

		#endregion

		#region AlignRule

		protected override Point2d DoAlign(Point2d point)
		{
			if (this.Shape == null || this.ReferenceShapes == null || !this.ReferencePoint.HasValue)
				return point;

			Vector2d rv = point - this.ReferencePoint.Value;

			foreach (Polygon2dObj polygon in this.ReferenceShapes)
			{
				Vector2d? offset = this.AlignPolygon(polygon, rv);

				if (offset.HasValue)
				{
					this.Polygon = polygon;
					// ReferencePoint + rv equals point, so this returns point plus the correction.
					return this.ReferencePoint.Value + rv + offset.Value;
				}
			}

			return point;
		}

		public override void Reset()
		{
			base.Reset();
			this.Corner = null;
			this.Polygon = null;
		}

		#endregion

		#region Private

		private Vector2d? AlignPolygon(Polygon2dObj polygon, Vector2d offset)
		{
			foreach (Line2dObj line in this.Shape.Lines)
			{
				foreach (Line2dObj ll in polygon.Lines)
				{
					Point2d anotherFrom = ll.From;

					// Comparing squared distances avoids a square root. Shape vertex (0,0) moved
					// by (10,0) against (10.5,0.2) gives 0.29 ≤ 1 for NearCornerLength 1, so the
					// correction is (0.5,0.2); at the default 0, only exact coincidence matches.
					if (anotherFrom.DistanceSqr(line.From + offset) <= this.NearCornerLength * this.NearCornerLength)
					{
						this.IsAligned = true;
						this.Corner = ll.From;
						return ll.From - (line.From + offset);
					}
				}
			}

			return null;
		}

		#endregion
	}
}
