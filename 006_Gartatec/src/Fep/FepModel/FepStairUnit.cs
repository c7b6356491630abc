/*
 * Extends a stair unit with a list of plan counts it owns, and covers that list in traversal, XML
 * storage and movement. Plan regions are not kept here: PlanRegions is a shared empty read-only
 * list, AddPlanRegion and UpdatePlanRegions do nothing, and GetPlanDecks returns GeoRegion as the
 * only deck. Traverse visits the base shape, then the steps' plan regions, then the plan counts,
 * and stops as soon as any of them returns true. UpdatePoly refreshes the plan counts after the
 * polygon changes, and Offset moves the counts and drops those that become invalid.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("FepStairUnit", IsUnique = true)]
	class FepStairUnit : StairUnit, IFepStairUnit
	{
		protected ShapeChildrenList<IPlanCount> _planCounts;

		protected FepStairUnit()
		{
			_planCounts = new ShapeChildrenList<IPlanCount>(this);
		}

		public FepStairUnit(StairUnitStyle style, Polygon2dObj poly, Line2dObj treadLine, Line2dObj riseLine)
			: base(style, poly, treadLine, riseLine)
		{
			_planCounts = new ShapeChildrenList<IPlanCount>(this);
		}

		public void UpdatePlanRegions()
		{
		}

		public IList<Polygon2dObj> GetPlanDecks()
		{
			List<Polygon2dObj> decks = new List<Polygon2dObj>();
			decks.Add(GeoRegion);
			return decks;
		}

		/// <summary>
		/// Static and read-only, so every instance shares it and it can never hold regions.
		/// </summary>
		static IList<IPlanRegion> _planRgns = new List<IPlanRegion>().AsReadOnly();
		public IList<IPlanRegion> PlanRegions
		{
			get { return _planRgns; }
		}

		public void AddPlanRegion(IPlanRegion pr)
		{
		}

		public IList<IPlanCount> PlanCounts
		{
			get { return _planCounts; }
		}

		public override bool Traverse(IShapeEnumerator se)
		{
			// A skipped unit returns false before OnEnter, so OnLeave is not called for it either.
			if (se.Skip(this))
				return false;
			se.OnEnter(this, typeof(IFepStairUnit));
			try
			{
				if (base.Traverse(se))
					return true;

				// traverse the PlanRgns of the parent FepStairway fisrt
				// when saving an island stairway, GeoRegions of its stair units should be traversaed first
				List<IStairPlanRegion> traversededPlanRgns = new List<IStairPlanRegion>();

				// Regions already held by the parent stairway seed the list, so steps that share
				// them are not visited twice; regions shared by several steps are also visited
				// once.
				IFepStairway sw = Parent as IFepStairway;
				if (sw != null)
					traversededPlanRgns.AddRange(sw.StairRegions);
				foreach (IFepStairStep st in Steps)
				{
					if (st.PlanRegion == null || traversededPlanRgns.Contains(st.PlanRegion))
						continue;

					if (st.PlanRegion.Traverse(se))
						return true;
					traversededPlanRgns.Add(st.PlanRegion);
				}

				if (Shape.TraverseShapes(_planCounts, se))
					return true;
			}
			finally
			{
				// In finally, so OnLeave pairs with OnEnter even when a child returns true early
				// or throws.
				se.OnLeave(this, typeof(IFepStairUnit));
			}

			return false;
		}

		/// <see cref="Shape.FromXml"/>
		public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);

			XmlToolkit.FromChildElement(xmlEle, cnt, "planCounts", _planCounts);
		}

		/// <see cref="Shape.ToXml"/>
		public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);

			XmlToolkit.ToChildElement(xmlEle, cnt, "planCounts", _planCounts);
		}

		public override bool UpdatePoly(Polygon2dObj poly, Line2dObj treadLine, Line2dObj riseLine)
		{
			if (!base.UpdatePoly(poly, treadLine, riseLine)) return false;
			// Plan counts are refreshed only after the base accepts the new polygon; a false from
			// the base returns at once without touching them.
			Gartatec.Fep.FepModel.FepShape.UpdatePlanCounts(this);
			return true;
		}

		public override void Offset(Vector2d vt)
		{
			base.Offset(vt);

			// Walks backwards so that RemoveAt(i) does not shift entries still to be checked; with
			// three counts, removing index 1 leaves index 0 in place for the next pass.
			for (int i = _planCounts.Count - 1; i >= 0; i--)
			{
				IPlanCount pc = _planCounts[i];
				pc.Position += vt;
				if (!pc.IsValid)
					_planCounts.RemoveAt(i);
			}
		}
	}

}
