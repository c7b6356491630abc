/*
 * Extends a wall layer region with owned lists of plan regions and plan counts, and keeps both
 * lists in step with the region. PlanAreaUpdater rebuilds the plan regions after construction from
 * a polygon and after a successful UpdateRegion. Offset, Transform, Rotate and RotateAt apply the
 * same change to each plan region's geometry and to each plan count position, and drop any count
 * that becomes invalid. Traversal covers both lists after the base shape, and XML reads and writes
 * them under their own child names.
 */
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("FepWallLayerRgn", IsUnique = true)]
	class FepWallLayerRegion : WallLayerRegion, IFepWallLayerRegion
	{
		protected ShapeChildrenList<IPlanRegion> _planRgns;
		protected ShapeChildrenList<IPlanCount> _planCounts;

		protected FepWallLayerRegion()
		{
			// Only creates the empty lists; no plan regions are computed here, unlike in the
			// polygon constructor.
			Init();
		}

		public FepWallLayerRegion(Polygon2dObj rgn)
			: base(rgn)
		{
			// Init runs first so that both lists exist before the updater runs.
			Init();

			UpdatePlanRegions();
		}

		void Init()
		{
			_planRgns = new ShapeChildrenList<IPlanRegion>(this);
			_planCounts = new ShapeChildrenList<IPlanCount>(this);
		}

		public void UpdatePlanRegions()
		{
			PlanAreaUpdater updater = new PlanAreaUpdater(this);
			updater.Update();
		}

		public IList<Polygon2dObj> GetPlanDecks()
		{
			Polygon2dObj area;
			// The polygon is cloned while the scope returned by StoreAndClearLinesData is active,
			// and that scope is disposed right after cloning.
			using (ObjDataStore.StoreAndClearLinesData(this, true))
			{
				area = GeoApiPoly.ClonePolygonOrRegion(this, true);
			}

			// Stays null when there is no parent room or no elevation whose Deck is this region,
			// and in that case null is passed to FepShape.GetPlanDecks.
			List<IElevation> elevations = null;
			IRoom room = Parent as IRoom;
			if (room != null)
			{
				foreach (IElevation elevation in room.WallElevations)
				{
					if (elevation.Deck != this)
						continue;

					if (elevations == null)
						elevations = new List<IElevation>();
					elevations.Add(elevation);
				}
			}

			return FepShape.GetPlanDecks(area, elevations);
		}

		public IList<IPlanRegion> PlanRegions
		{
			get { return _planRgns; }
		}

		public void AddPlanRegion(IPlanRegion pr)
		{
			FepShape.AddPlanRegion(this, pr);
		}

		public IList<IPlanCount> PlanCounts
		{
			get { return _planCounts; }
		}

		public override bool Traverse(IShapeEnumerator se)
		{
			if (se.Skip(this))
				return false;

			se.OnEnter(this, typeof(IFepWallLayerRegion));
			try
			{
				if (base.Traverse(se))
					return true;

				if (Shape.TraverseShapes(_planRgns, se))
					return true;
				if (Shape.TraverseShapes(_planCounts, se))
					return true;
			}
			finally
			{
				se.OnLeave(this, typeof(IFepWallLayerRegion));
			}

			return false;
		}

		/// <see cref="Shape.FromXml"/>
		public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);

			XmlToolkit.FromChildElement(xmlEle, cnt, "planRegions", _planRgns);
			XmlToolkit.FromChildElement(xmlEle, cnt, "planCounts", _planCounts);
		}

		/// <see cref="Shape.ToXml"/>
		public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);

			XmlToolkit.ToChildElement(xmlEle, cnt, "planRegions", _planRgns);
			XmlToolkit.ToChildElement(xmlEle, cnt, "planCounts", _planCounts);
		}

		/// <see cref="FepArea.Update"/>
		public override bool UpdateRegion(Polygon2dObj rgn)
		{
			// Plan regions are rebuilt only when the base accepts the new region.
			if (base.UpdateRegion(rgn))
			{
				UpdatePlanRegions();
				return true;
			}
			else return false;
		}

		/// <see cref="IShape.Offset"/>
		public override void Offset(Vector2d vt)
		{
			base.Offset(vt);

			foreach (IPlanRegion mr in _planRgns)
				mr.GeoRegion.Offset(vt);

			// Walks backwards so RemoveAt(i) does not shift unvisited entries; with counts at
			// indices 0 to 2, removing 2 leaves 0 and 1 in place.
			for (int i = _planCounts.Count - 1; i >= 0; i--)
			{
				IPlanCount pc = _planCounts[i];
				pc.Position += vt;
				if (!pc.IsValid)
					_planCounts.RemoveAt(i);
			}
		}

		/// <see cref="IShape.Transform"/>
		public override void Transform(Matrix2d matrix)
		{
			base.Transform(matrix);

			foreach (IPlanRegion mr in _planRgns)
				mr.GeoRegion.Transform(matrix);

			for (int i = _planCounts.Count - 1; i >= 0; i--)
			{
				IPlanCount pc = _planCounts[i];
				Point2d pos = pc.Position;
				// The position is copied into a local and transformed by reference, then assigned
				// back, because the property cannot be passed by ref.
				matrix.Transform(ref pos);
				pc.Position = pos;
				if (!pc.IsValid)
					_planCounts.RemoveAt(i);
			}
		}

		/// <see cref="IShape.Rotate"/>
		public override void Rotate(Angle angle)
		{
			// An invalid angle or Angle.Right returns before anything turns, so the base region,
			// its plan regions and its counts never fall out of step.
			if (!angle.IsValid || angle == Angle.Right) return;
			base.Rotate(angle);

			foreach (IPlanRegion mr in _planRgns)
				mr.GeoRegion.Rotate(angle);

			for (int i = _planCounts.Count - 1; i >= 0; i--)
			{
				IPlanCount pc = _planCounts[i];
				Point2d pos = pc.Position;
				Point2d.Rotate(ref pos, angle);
				pc.Position = pos;
				if (!pc.IsValid)
					_planCounts.RemoveAt(i);
			}
		}

		/// <see cref="IShape.Rotate"/>
		public override void RotateAt(Point2d center, Angle angle)
		{
			// Same early return as Rotate, here for rotation about a given center.
			if (!angle.IsValid || angle == Angle.Right) return;
			base.RotateAt(center, angle);

			foreach (IPlanRegion mr in _planRgns)
				mr.GeoRegion.RotateAt(center, angle);

			for (int i = _planCounts.Count - 1; i >= 0; i--)
			{
				IPlanCount pc = _planCounts[i];
				Point2d pos = pc.Position;
				Point2d.RotateAt(ref pos, center, angle);
				pc.Position = pos;
				if (!pc.IsValid)
					_planCounts.RemoveAt(i);
			}
		}
	}
}
