/*
 * Adds to Wall a persisted SelfCovable flag and keeps per-region PlanCounts consistent when wall
 * contents are copied or mirrored. Copying matches each layer region of this wall to the source
 * region whose bounding box overlaps it most after a shift by width, then splits paired counts
 * between the two walls by X position. After each update, a base layer with no assigned product
 * that hangs directly under the layer-tree root is pruned.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Fep;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("FepWall", IsUnique = true)]
	internal class FepWall : Wall, IFepWall
	{
		private ShapeValueSt<bool> _selfCovable = new ShapeValueSt<bool>(true);
		protected void SetSelfCovable(bool value) { SetSelfCovable(value, true); }
		protected void SetSelfCovable(bool value, bool logOwnerWarning) { _selfCovable.SetValue(this, SetSelfCovable_ValueInner, value, logOwnerWarning); }
		protected void SetSelfCovableLazy(bool value, bool logOwnerWarning) { _selfCovable.SetLazyValue(this, SetSelfCovable_ValueInner, value, logOwnerWarning); }
		private void SetSelfCovable_ValueInner(bool value) { _selfCovable.SetValueInner(value); }
		protected FepWall() { }

		public FepWall(IFloorLine floorLine)
			: base(floorLine) { }

		#region Properties

		/// <summary>
		/// A real change is stored and, unless the floor line has no wall, the parent IFepFloor is
		/// queued for a delayed update only when it has a SelfCovingSize.
		/// </summary>
		public bool SelfCovable { get { return _selfCovable; } set { if (value == _selfCovable.Value) return; SetSelfCovable(value); if (FloorLine.MissingWall) return; IFepFloor floor = Shape.GetParentShape<IFepFloor>(FloorLine); if (floor != null && floor.SelfCovingSize.HasValue) PlanAreaDelayUpdater.DelayUpdate(floor); } }
		#endregion

		protected override void OnUpdated(bool delayedUpdate) {
			base.OnUpdated(delayedUpdate);
			// The base layer's sibling under the root is unlinked with ReplaceChildNode and
			// promoted to root, so the base layer drops out of the tree.
			if (WallBaseLayer != null && !FepShape.DetectAssignedAnyProduct(WallBaseLayer, null) && ReferenceEquals(WallBaseLayer.Parent, LayerTreeRoot))
			{
				var other = LayerTreeRoot.LeftChild;
				if (ReferenceEquals(other, WallBaseLayer)) other = LayerTreeRoot.RightChild;
				WallLayerTree.ReplaceChildNode(other, null);
				LayerTreeRoot = other;
			}
		}

		public override bool CopyWallContents(IModel model, IPrism thisPrism, IWall src, bool setHeight = true)
		{
			if (!base.CopyWallContents(model, thisPrism, src, setHeight)) return false;
			var fepModel = model as IFepModel;
			if (fepModel != null) fepModel.ReplaceWithProjectProducts(this);

			IFloorLine thisFloorLine = FloorLine, srcFloorLine = src.FloorLine;
			if (thisFloorLine != null && srcFloorLine != null)
			{
				// Distance along the source floor line from its To point to this wall's To point;
				// this wall's regions are shifted right by it to line up with source regions.
				double width = GeoApiLine.GetSubRoute(srcFloorLine.GeoLine, srcFloorLine.GeoLine.To, thisFloorLine.GeoLine.To).Length;	// Shape doesn't contain width property currently
				Vector2d vt = new Vector2d(width, 0);
				var srcRgns = GetWallLayerRgns(src);
				var rgns = GetWallLayerRgns(this);
				foreach (var gr in rgns)
				{
					if (gr.PlanCounts.Count == 0) continue;
					var sgr = GetSourceRgn(gr, srcRgns, vt);
					// Regions without counts, without an overlapping source region, or with a
					// different count total are left as they are.
					if (sgr == null || sgr.PlanCounts.Count != gr.PlanCounts.Count) continue;

					var removedSrcCounts = new List<IPlanCount>();
					var removedCounts = new List<IPlanCount>();
					for (int j = 0; j < sgr.PlanCounts.Count; ++j)
					{
						var pc = sgr.PlanCounts[j];
						// Counts are paired by index: source X at most width drops this wall's
						// count j, otherwise the source's count j is dropped; with width 1.5, X
						// 1.0 removes this wall's count and X 2.0 removes the source's.
						if (pc.Position.X <= width) removedCounts.Add(gr.PlanCounts[j]);
						else removedSrcCounts.Add(sgr.PlanCounts[j]);
					}
					foreach (var pc in removedSrcCounts) sgr.PlanCounts.Remove(pc);
					foreach (var pc in removedCounts) gr.PlanCounts.Remove(pc);
				}
			}

			return true;
		}

		private static List<IFepWallLayerRegion> GetWallLayerRgns(IWall wall)
		{
			var rgns = new List<IFepWallLayerRegion>();
			var layers = new List<IWallLayer>();
			WallLayerTree.GetLayersLines(wall.LayerTreeRoot, null, layers);
			foreach (var layer in layers)
				foreach (IFepWallLayerRegion gr in layer.Regions)
				{
					if (gr == null) continue;
					rgns.Add(gr);
				}

			return rgns;
		}

		/// <summary>
		/// Returns the source region whose bounding box overlaps newRgn's shifted box with the
		/// largest positive area, or null if none does; on ties the earliest found wins.
		/// </summary>
		private static IFepWallLayerRegion GetSourceRgn(IFepWallLayerRegion newRgn, List<IFepWallLayerRegion> srcRgns, Vector2d vt)
		{
			double area = 0;
			IFepWallLayerRegion res = null;
			Rect2d nr = newRgn.GeoRegion.BoundingRect;
			nr.Offset(vt);
			foreach (var gr in srcRgns)
			{
				Rect2d rc = gr.GeoRegion.BoundingRect, inter = default(Rect2d);
				if (!nr.Intersect(rc, ref inter)) continue;
				double iArea = inter.Width * inter.Height;
				if (iArea <= area) continue;
				area = iArea;
				res = gr;
			}

			return res;
		}

		public override void MirrorContentsByCenterX()
		{
			base.MirrorContentsByCenterX();
			if (FloorLine == null) return;
			var gSet = GetWallLayerRgns(this);
			foreach (var gr in gSet)
			{
				foreach (var pc in gr.PlanCounts)
				{
					Point2d pt = pc.RelativePos;
					// Mirroring about the center maps relative X to 1 - X (0.25 becomes 0.75),
					// then the absolute position is recomputed from it.
					pc.RelativePos = new Point2d(1 - pt.X, pt.Y);
					pc.UpdateAbsolutePos();
				}
			}
		}

		#region Xmlable methods

		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);
			// A missing selfCovable attribute reads as true, the same default as the field and
			// ToXml.
			SetSelfCovable(XmlToolkit.GetBoolAttribute(xmlEle, "selfCovable", true));
		}

		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);
			XmlToolkit.SetAttribute(xmlEle, "selfCovable", _selfCovable.Value, true);
		}

		#endregion
	}
}
