/*
 * Cuts each input polygon against a layer rectangle, sorts the cut edges that lie on the
 * rectangle's sides into left, right, top and bottom border lists, and reuses or creates a border
 * shape for each such edge. It then shrinks each cut polygon by its border widths with a straight
 * skeleton, giving inner layer regions plus one strip region per border. Line2dObj.Data acts as a
 * temporary tag along this path: first a side list, then the border shape, then an offset ratio. A
 * wall-base layer keeps only top borders, sizes them by the rectangle height, and leaves its
 * region shapes untouched. Layer and border state goes through ShapeValueSt setters and
 * round-trips through XML.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Xml;

using Gartatec.GeometryLib;
using Gartatec.GeometryLib.Skeleton;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Leaf node of the wall layer tree owning four side lists of border shapes and a list of
	/// region shapes, all created with this layer as their owner.
	/// </summary>
	public abstract class WallLayer : IWallLayer
	{
		#region Constructor
		ShapeChildrenList<IWallLayerBorder> _leftBorderLines;
		ShapeChildrenList<IWallLayerBorder> _rightBorderLines;
		ShapeChildrenList<IWallLayerBorder> _topBorderLines;
		ShapeChildrenList<IWallLayerBorder> _bottomBorderLines;
		ShapeChildrenList<IWallLayerRegion> _layerRgns;

		IShape _parent;

		protected WallLayer()
		{
			_leftBorderLines	= new ShapeChildrenList<IWallLayerBorder>(this);
			_rightBorderLines	= new ShapeChildrenList<IWallLayerBorder>(this);
			_topBorderLines		= new ShapeChildrenList<IWallLayerBorder>(this);
			_bottomBorderLines	= new ShapeChildrenList<IWallLayerBorder>(this);
			_layerRgns			= new ShapeChildrenList<IWallLayerRegion>(this);
		}

		/// <summary>
		/// The wall-base flag is set before UpdateLayer because UpdateLayer branches on it.
		/// </summary>
		public WallLayer(IList<Polygon2dObj> rgns, Rect2d rc, bool isWallbase)
			: this()
		{
			SetIsWallBase(isWallbase);
			UpdateLayer(rgns, rc);
		}
		#endregion

		public bool IsWallbaseLayer
		{
			get { return _isWallBase.Value; }
		}

		ShapeValueSt<Rect2d> _layerRect = new ShapeValueSt<Rect2d>();
		public Rect2d LayerRect { get { return _layerRect.Value; } }

		/// <summary>
		/// Yields left, then right, top and bottom borders; UpdateLayer relies on this to clear
		/// regions of borders that received none.
		/// </summary>
		public IEnumerable<IWallLayerBorder> BorderLines
		{
			get
			{
				foreach (IWallLayerBorder wb in _leftBorderLines)
					yield return wb;
				foreach (IWallLayerBorder wb in _rightBorderLines)
					yield return wb;
				foreach (IWallLayerBorder wb in _topBorderLines)
					yield return wb;
				foreach (IWallLayerBorder wb in _bottomBorderLines)
					yield return wb;
			}
		}

		public IList<IWallLayerBorder> LeftBorderLines
		{
			get { return _leftBorderLines; }
		}
		public IList<IWallLayerBorder> RightBorderLines
		{
			get { return _rightBorderLines; }
		}
		public IList<IWallLayerBorder> TopBorderLines
		{
			get { return _topBorderLines; }
		}
		public IList<IWallLayerBorder> BottomBorderLines
		{
			get { return _bottomBorderLines; }
		}
		public IList<IWallLayerRegion> Regions
		{
			get { return _layerRgns; }
		}

		#region IDelayUpdate
		public bool Delayed
		{
			get;set;
		}
		/// <summary>
		/// Hands UpdateInner to Shape.UpdateDelayShape, which decides from the delay flag when it
		/// runs.
		/// </summary>
		public void Update(bool delay)
		{
			Shape.UpdateDelayShape(this, delay, UpdateInner);
		}
		#endregion

		/// <summary>
		/// Fetches this layer's regions from WallLayerTree and rebuilds with the current rectangle;
		/// if the tree reports failure, borders and regions stay as they were.
		/// </summary>
		public virtual void UpdateInner(bool delayedUpdate)
		{
			List<Polygon2dObj> rgns = new List<Polygon2dObj>();
			if (!WallLayerTree.GetWallLayerRegions(this, rgns))
				return;

			UpdateLayer(rgns, LayerRect);
		}
		/// <summary>
		/// Pipeline: cut regions and sort side edges, sync border shapes, subtract border strips
		/// from the cut regions, then push inner regions and strips to their shapes.
		/// </summary>
		public virtual void UpdateLayer(IList<Polygon2dObj> rgns, Rect2d rc)
		{
			SetLayerRect(rc);
			List<Polygon2dObj> newRgns		= new List<Polygon2dObj>();
			List<Line2dObj> leftBorders		= new List<Line2dObj>();
			List<Line2dObj> rightBorders	= new List<Line2dObj>();
			List<Line2dObj> topBorders		= new List<Line2dObj>();
			List<Line2dObj> bottomBorders	= new List<Line2dObj>();

			// Every input polygon appends into the same five lists, so borders from all regions
			// share one index order per side.
			for (int i = 0; i < rgns.Count; i++)
				GetNewRgnsAndBorderLines(rgns[i], rc, newRgns, leftBorders,
										 rightBorders, topBorders, bottomBorders);

			// A wall-base layer updates only its top list; the others keep their existing borders,
			// which then lose their strip regions in the final loop.
			if (IsWallbaseLayer)
			{
				UpdateBorderLines(_topBorderLines, topBorders);
				// Tagging each top border's line with the top list lets GetWallBorderWidth
				// recognise it and return the rectangle height.
				foreach (IWallLayerBorder wb in _topBorderLines)
				{
					var fwb = wb as ILineShape;
					fwb.GeoLine.Data = _topBorderLines;
				}
			}
			else
			{
				UpdateBorderLines(_leftBorderLines, leftBorders);
				UpdateBorderLines(_rightBorderLines, rightBorders);
				UpdateBorderLines(_topBorderLines, topBorders);
				UpdateBorderLines(_bottomBorderLines, bottomBorders);
			}

			List<Polygon2dObj> newSubRgns = new List<Polygon2dObj>();
			// Keyed by border shape; if several polygons give strips for one border, the last one
			// written wins.
			Dictionary<IWallLayerBorder, Polygon2dObj> borderRgns = new Dictionary<IWallLayerBorder, Polygon2dObj>();
			for (int i = 0; i < newRgns.Count; i++)
			{
				GetRegionSubstractBorder(newRgns[i], newSubRgns, borderRgns);
			}

			if (!IsWallbaseLayer)
				UpdateLayerRgns(newSubRgns);

			foreach (var pr in borderRgns)
				pr.Key.UpdateBorderRgn(pr.Value);

			// Borders that got no strip this pass, including those on zero-width edges, have their
			// old region cleared.
			foreach (IWallLayerBorder wb in BorderLines)
			{
				if (!borderRgns.ContainsKey(wb))
					wb.UpdateBorderRgn(null);
			}
		}

		/// <summary>
		/// Cuts rgn with the rectangle and files each long enough result edge into the side list
		/// stored in its Data; the cut polygons go to newRgns.
		/// </summary>
		protected virtual void GetNewRgnsAndBorderLines(Polygon2dObj rgn, Rect2d rc,
														List<Polygon2dObj> newRgns,
														List<Line2dObj> leftBorders,
														List<Line2dObj> rightBorders, List<Line2dObj> topBorders,
														List<Line2dObj> bottomBorders)
		{
			var layerPg = new Polygon2d(rc);
			// The rectangle's edges 0 to 3 are tagged with the bottom, right, top and left lists,
			// and result edges carrying one of these tags are sorted by it below.
			layerPg.Lines[0].Data = bottomBorders;
			layerPg.Lines[1].Data = rightBorders;
			layerPg.Lines[2].Data = topBorders;
			layerPg.Lines[3].Data = leftBorders;

			var pos = new List<Polygon2dObj>();
			var neg = new List<Polygon2dObj>();
			// rgn's own edge tags are stored and cleared for the boolean, so only rectangle-side
			// tags can show up in the result.
			using (ObjDataStore.StoreAndClearLinesData(rgn, false))
			{
				GeoApiPoly.GetBoolean(layerPg.PolyInfo, rgn.PolyInfo, pos, neg, true, true, true, false, true);
			}

			for (int i = 0; i < neg.Count; ++i)
			{
				var p = neg[i];
				foreach (var ln in p.PolyInfo.PolyLines)
				{
					// Edges shorter than MinWallLayerBorderLen are dropped, so they get no border
					// shape and keep their side-list tag instead of a border.
					if (GeoMath.AreGeoLess(ln.Length, Shape.Settings.MinWallLayerBorderLen))
						continue;
					// Edges without a side list (from rgn itself) are not borders; they remain in
					// the polygon as plain layer lines.
					var newLines = ln.Data as List<Line2dObj>;
					if (newLines != null)
						newLines.Add(ln);
				}
			}
			// The edges just filed are the same objects held by these polygons, so tags set on
			// them later in UpdateBorderLines are seen by GetRegionSubstractBorder.
			newRgns.AddRange(neg);
		}

		/// <summary>
		/// Matches borders to new lines by index: with 3 borders and 5 lines, 3 are moved and 2
		/// created; with 5 borders and 2 lines, 2 are moved and 3 removed.
		/// </summary>
		protected virtual void UpdateBorderLines(ShapeChildrenList<IWallLayerBorder> borderLines,
												 List<Line2dObj> newLns)
		{
			// update border line
			int i;
			int cnt = Math.Min(borderLines.Count, newLns.Count);
			for (i = 0; i < cnt; i++)
			{
				IWallLayerBorder wb = borderLines[i];
				Line2dObj ln = newLns[i];
				(wb as ILineShape).GeoLine.From = ln.From;
				(wb as ILineShape).GeoLine.To = ln.To;

				// Re-tags the shared edge with its border shape so the region subtraction can find
				// the border and its width.
				ln.Data = wb;
			}
			borderLines.RemoveRange(cnt, borderLines.Count - cnt);

			// create new border line
			for (i = cnt; i < newLns.Count; i++)
			{
				Line2dObj ln = newLns[i];
				IWallLayerBorder wb = Shape.Factory.CreateWallLayerBorder(ln.From, ln.To);
				ln.Data = wb;
				borderLines.Add(wb);

				// Called after each append with the whole list, so derived classes can set up the
				// newest item.
				OnNewWallLayerBorderAppended(borderLines);
			}
		}

		protected virtual void OnNewWallLayerBorderAppended(IList<IWallLayerBorder> childBorderLines)
		{
		}

		/// <summary>
		/// For a wall-base layer, top borders are as wide as the layer rectangle height and all
		/// others are 0; otherwise the border's own width is used.
		/// </summary>
		protected virtual double GetWallBorderWidth(IWallLayerBorder wb)
		{
			if (_isWallBase)
			{
				if ((wb as ILineShape).GeoLine.Data == _topBorderLines)
					return _layerRect.Value.Height;
				else
					return 0;
			}
			return wb.BorderWidth;
		}

		/// <summary>
		/// Subtracts border strips from rgn: inner polygons go to subBorderRgns and each border's
		/// strip goes into borderRgns.
		/// </summary>
		protected virtual void GetRegionSubstractBorder(Polygon2dObj rgn, List<Polygon2dObj> subBorderRgns,
														Dictionary<IWallLayerBorder, Polygon2dObj> borderRgns)
		{
			using (ObjDataStore.StoreLinesData(rgn))
			{
				// in m_GeoPoly or m_GeoPolyRgn, data of line-segment is this polylayer if it is a border line
				// if data == null, it is layer line.
				// trace border line and subtract border from it.
				// Get wallLayerBorder. With WallLayerBorder's width, skeleton.Process
				// and get broken outest as
				// if no broken outest, 100% offset as region
				// if broken as polygon, make wallLayerBorder's region.

				double maxBorderWidth = 0;
				// Edges whose Data is not a border shape count as width 0.
				foreach (var ln in rgn.PolyInfo.PolyLines)
				{
					var wb = ln.Data as IWallLayerBorder;
					double w = wb == null ? 0 : GetWallBorderWidth(wb);
					maxBorderWidth = Math.Max(maxBorderWidth, w);
				}
				// With no border width, the region passes through unchanged and no strips are
				// made.
				if (Shape.AreEqual(maxBorderWidth, 0))
				{
					subBorderRgns.Add(rgn);
					return;
				}

#region compute offset for each border
				// Maps each edge with positive width to its border, so strips coming back from the
				// skeleton can be matched to borders.
				var wbr = new Dictionary<Line2dObj, IWallLayerBorder>();
				foreach (var ln in rgn.PolyInfo.PolyLines)
				{
					var wb = ln.Data as IWallLayerBorder;
					if (wb != null)
					{
						double dviW = GetWallBorderWidth(wb);
						if (Shape.AreGreater(dviW, 0))
						{
							// Example: widths 0.2 and 0.1 give max 0.2; the 0.2 edge is tagged
							// null (ratio 1), the 0.1 edge 0.5, and non-border edges 0.
							double ratio = dviW / maxBorderWidth;
							if (Shape.AreEqual(ratio, 1))
							{
								// in m_GeoPoly or m_GeoPolyRgn, data of line-segment is this polylayer if it is a border line
								// if data == null, it is layer line.
								// if offset ratio is 1, mark to null
								ln.Data = null;
							}
							else
								ln.Data = dviW / maxBorderWidth;

							wbr[ln] = wb;
						}
						else
						{
							ln.Data = (double)0;
						}
					}
					else
					{
						ln.Data = (double)0;
					}
				}
#endregion

				// The per-edge tags set above go into the skeleton with rgn, and Process runs with
				// the largest width.
				Skeleton sk = new Skeleton(rgn, true, 45);
				sk.Process(maxBorderWidth); // using deflate, so don't need to do deflate

				List<Polygon2dObj> newRgns = new List<Polygon2dObj>();
				// The offset polygons are the inner regions left after the borders are removed.
				sk.GetOffset(newRgns);

				subBorderRgns.AddRange(newRgns);
				List<Polygon2dObj> brokenRgns = new List<Polygon2dObj>();
				sk.GetBrokenBorder(brokenRgns);

				// time to match wallLayerBorder and polygon, if we have data of line is wall border.
				// replaced with map to each line

				foreach (var p in brokenRgns)
				{
					// A strip whose Data is not a source edge can't be matched to a border and is
					// skipped.
					Line2dObj l = p.Data as Line2dObj;
					if (l == null)
						continue;

					// Is this line a degeneration line?
					if (Shape.AreEqual(p.SignedArea, 0))
						continue;

					IWallLayerBorder wb;
					// Edges with zero width were never put in wbr, so their strips produce no
					// border region.
					wbr.TryGetValue(l, out wb);
					if (wb != null)
						borderRgns[wb] = p;

					// remove mark
					p.Data = null;
				}
			} // using
		}

		// lineseg's data must be cleared before call this
		protected virtual void UpdateLayerRgns(List<Polygon2dObj> newRgns)
		{
			int i;
			// update border line
			int cnt = Math.Min(_layerRgns.Count, newRgns.Count);
			for (i = 0; i < cnt; i++)
			{
				IWallLayerRegion rgn = _layerRgns[i];
				rgn.UpdateRegion(newRgns[i]);
			}
			_layerRgns.RemoveRange(cnt, _layerRgns.Count - cnt);

			// create new Region
			for (i = cnt; i < newRgns.Count; i++)
			{
				_layerRgns.Add(Shape.Factory.CreateWallLayerRegion(newRgns[i]));
				// Called after each append with the whole list as a hook for derived classes.
				OnNewWallLayerRegionAppended(_layerRgns);
			}
		}

		protected virtual void OnNewWallLayerRegionAppended(IList<IWallLayerRegion> childRgns)
		{
		}

		#region Parent/Child (Related to WallLayerTree)
		public IWallLayerLine ParentLine
		{
			get
			{
				return _parentLine.Value;
			}
			set
			{
				SetParentLine(value);
			}
		}

		/// <summary>
		/// A wall layer is always a leaf: both children read as null and setting either throws.
		/// </summary>
		public IWallLayerTreeNode LeftChild
		{
			get { return null; }
			set { throw new ShapeException("Wall Layer should not have LayerTree children."); }
		}
		public IWallLayerTreeNode RightChild
		{
			get { return null; }
			set { throw new ShapeException("Wall Layer should not have LayerTree children."); }
		}
		#endregion

		#region Properties
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		public ShapeType ShapeType { get { return ShapeType.WallLayer; } }
		public GeoType GeoType { get { return GeoType.None; } }
		#endregion
		/// <summary>
		/// Visits this layer, then regions, then left, right, top and bottom borders; returns true
		/// as soon as the enumerator stops, and OnLeave runs even then.
		/// </summary>
		public virtual bool Traverse(IShapeEnumerator se)
		{
			if (se.Skip(this)) return false;
			se.OnEnter(this, typeof(IWallLayer));
			try
			{
				if (se.EnumrateShape(this)) return true;
				if (Shape.TraverseShapes(_layerRgns, se)) return true;
				if (Shape.TraverseShapes(_leftBorderLines, se)) return true;
				if (Shape.TraverseShapes(_rightBorderLines, se)) return true;
				if (Shape.TraverseShapes(_topBorderLines, se)) return true;
				if (Shape.TraverseShapes(_bottomBorderLines, se)) return true;
			}
			finally
			{
				se.OnLeave(this, typeof(IWallLayer));
			}
			return false;
		}

		public IShape Parent { get { return Shape.GetParent(ref _parent); } set { Shape.SetParent(this, ref _parent, value); } }
		public IModel Model { get { return Shape.GetModel(this); } }
		bool _everInModel;
		public bool EverInModel { get { return _everInModel; } set { _everInModel = value; } }

		/// <summary>
		/// Reads the parent line, wall-base flag and rectangle before the child lists; a missing
		/// layerRect keeps the current value.
		/// </summary>
		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			SetParentLine(XmlToolkit.FromChildElement(xmlEle, cnt, "parentLayerLine") as IWallLayerLine);
			SetIsWallBase(XmlToolkit.GetBoolAttribute(xmlEle, "isWallBase", false));

			SetLayerRect(XmlGeoToolkit.GetRect2dAttribute(xmlEle, "layerRect", _layerRect.Value));

			XmlToolkit.FromChildElement(xmlEle, cnt, "leftLines", _leftBorderLines);
			XmlToolkit.FromChildElement(xmlEle, cnt, "rightLines", _rightBorderLines);
			XmlToolkit.FromChildElement(xmlEle, cnt, "topLines", _topBorderLines);
			XmlToolkit.FromChildElement(xmlEle, cnt, "bottomLines", _bottomBorderLines);
			XmlToolkit.FromChildElement(xmlEle, cnt, "layerRgns", _layerRgns);

			// A null property name tells listeners that all properties may have changed.
			OnPropertyChanged(null);
		}
		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// The parent line is written lazily, unlike the child lists below.
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "parentLayerLine", _parentLine.Value);
			XmlToolkit.SetAttribute(xmlEle, "isWallBase", _isWallBase.Value);

			XmlGeoToolkit.SetAttribute(xmlEle, "layerRect", _layerRect.Value);

			XmlToolkit.ToChildElement(xmlEle, cnt, "leftLines", _leftBorderLines);
			XmlToolkit.ToChildElement(xmlEle, cnt, "rightLines", _rightBorderLines);
			XmlToolkit.ToChildElement(xmlEle, cnt, "topLines", _topBorderLines);
			XmlToolkit.ToChildElement(xmlEle, cnt, "bottomLines", _bottomBorderLines);
			XmlToolkit.ToChildElement(xmlEle, cnt, "layerRgns", _layerRgns);
		}

		#region ShapeValueSt
		/// <summary>
		/// Each ShapeValueSt field has a setter pair (with an optional owner warning), a lazy
		/// setter, and a private inner setter passed as the callback that stores the value.
		/// </summary>
		ShapeValueSt<IWallLayerLine> _parentLine = new ShapeValueSt<IWallLayerLine>();
		protected void SetParentLine(IWallLayerLine value) { SetParentLine(value, true); }
		protected void SetParentLine(IWallLayerLine value, bool logOwnerWarning)
		{
			_parentLine.SetValue(this, SetParentLine_ValueInner, value, logOwnerWarning);
		}

		protected void SetParentLineLazy(IWallLayerLine value, bool logOwnerWarning)
		{
			_parentLine.SetLazyValue(this, SetParentLine_ValueInner, value, logOwnerWarning);
		}

		private void SetParentLine_ValueInner(IWallLayerLine value)
		{
			_parentLine.SetValueInner(value);
		}

		ShapeValueSt<bool> _isWallBase = new ShapeValueSt<bool>();
		protected void SetIsWallBase(bool value) { SetIsWallBase(value, true); }
		protected void SetIsWallBase(bool value, bool logOwnerWarning)
		{
			_isWallBase.SetValue(this, SetIsWallBase_ValueInner, value, logOwnerWarning);
		}

		protected void SetIsWallBaseLazy(bool value, bool logOwnerWarning)
		{
			_isWallBase.SetLazyValue(this, SetIsWallBase_ValueInner, value, logOwnerWarning);
		}

		private void SetIsWallBase_ValueInner(bool value)
		{
			_isWallBase.SetValueInner(value);
		}

		protected void SetLayerRect(Rect2d value) { SetLayerRect(value, true); }
		protected void SetLayerRect(Rect2d value, bool logOwnerWarning)
		{
			_layerRect.SetValue(this, SetLayerRect_ValueInner, value, logOwnerWarning);
		}

		protected void SetLayerRectLazy(Rect2d value, bool logOwnerWarning)
		{
			_layerRect.SetLazyValue(this, SetLayerRect_ValueInner, value, logOwnerWarning);
		}

		private void SetLayerRect_ValueInner(Rect2d value)
		{
			_layerRect.SetValueInner(value);
		}
		#endregion
	}

	/// <summary>
	/// Border segment of a wall layer holding a width, a fixed-width flag and the strip region that
	/// UpdateLayer assigns.
	/// </summary>
	public abstract class WallLayerBorder : FrameLine, IWallLayerBorder
	{
		#region Constructor
		public WallLayerBorder()
		{
		}

		public WallLayerBorder(Point2d from, Point2d to)
			: base(from, to)
		{
		}
		public WallLayerBorder(Point2d from, Vector2d vt)
			: base(from, vt)
		{
		}

		public WallLayerBorder(Line2dAbs rhs)
			: base(rhs)
		{
		}
		#endregion

		public override ShapeType ShapeType
		{
			get { return ShapeType.WallLayerBorder; }
		}

		/// <summary>
		/// True only for a border in the top list of a wall-base parent layer, the same borders
		/// GetWallBorderWidth sizes by rectangle height.
		/// </summary>
		public bool IsWallbaseLayerBorder
		{
			get
			{
				var wl = Parent as IWallLayer;
				return wl != null && wl.IsWallbaseLayer
						&& wl.TopBorderLines.IndexOf(this) != -1;
			}
		}


		public double BorderWidth
		{
			get
			{
				return _width.Value;		// because of value conversion
			}
			set
			{
				// Stores the absolute value, so setting -0.3 keeps 0.3.
				SetWidth(Math.Abs(value));	// due to value conversion
			}
		}
		public bool WidthFixed
		{
			get { return _widthFixed.Value; }
			set { SetWidthFixed(value); }
		}

		public Polygon2dObj GeoBorderRegion
		{
			get { return _region.Value; }
		}

		/// <summary>
		/// Skips the set when the new geometry equals the current region; otherwise wraps rgn as a
		/// region owned by this border, or clears it on null.
		/// </summary>
		public void UpdateBorderRgn(Polygon2dObj rgn)
		{
			if (Polygon2dObj.AreGeometoryEqual(_region.Value, rgn))
				return;

			if (rgn == null)
				SetRegion(null);
			else
				SetRegion(ShapeRegion2d.FromRegion(this, rgn));
		}

		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);

			// Missing attributes default to width 0 and not fixed; the width read here is stored
			// as is, without taking the absolute value.
			SetWidth(XmlToolkit.GetDoubleAttribute(xmlEle, "width", 0));
			SetWidthFixed(XmlToolkit.GetBoolAttribute(xmlEle, "widthFixed", false));
			SetRegion(XmlToolkit.FromChildElement(xmlEle, cnt, "borderRgn") as ShapeRegion2d);
		}

		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);

			XmlToolkit.SetAttribute(xmlEle, "width", _width.Value);
			XmlToolkit.SetAttribute(xmlEle, "widthFixed", _widthFixed.Value);
			XmlToolkit.ToChildElement(xmlEle, cnt, "borderRgn", _region.Value);
		}

		#region ShapeValueSt
		ShapeValueSt<double> _width = new ShapeValueSt<double>();
		protected void SetWidth(double value) { SetWidth(value, true); }
		protected void SetWidth(double value, bool logOwnerWarning)
		{
			_width.SetValue(this, SetWidth_ValueInner, value, logOwnerWarning);
		}

		protected void SetWidthLazy(double value, bool logOwnerWarning)
		{
			_width.SetLazyValue(this, SetWidth_ValueInner, value, logOwnerWarning);
		}

		private void SetWidth_ValueInner(double value)
		{
			_width.SetValueInner(value);
		}

		ShapeValueSt<bool> _widthFixed = new ShapeValueSt<bool>();
		protected void SetWidthFixed(bool value) { SetWidthFixed(value, true); }
		protected void SetWidthFixed(bool value, bool logOwnerWarning)
		{
			_widthFixed.SetValue(this, SetWidthFixed_ValueInner, value, logOwnerWarning);
		}

		protected void SetWidthFixedLazy(bool value, bool logOwnerWarning)
		{
			_widthFixed.SetLazyValue(this, SetWidthFixed_ValueInner, value, logOwnerWarning);
		}

		private void SetWidthFixed_ValueInner(bool value)
		{
			_widthFixed.SetValueInner(value);
		}

		ShapeValueSt<ShapeRegion2d> _region = new ShapeValueSt<ShapeRegion2d>();
		protected void SetRegion(ShapeRegion2d value) { SetRegion(value, true); }
		protected void SetRegion(ShapeRegion2d value, bool logOwnerWarning)
		{
			_region.SetValue(this, SetRegion_ValueInner, value, logOwnerWarning);
		}

		protected void SetRegionLazy(ShapeRegion2d value, bool logOwnerWarning)
		{
			_region.SetLazyValue(this, SetRegion_ValueInner, value, logOwnerWarning);
		}

		private void SetRegion_ValueInner(ShapeRegion2d value)
		{
			_region.SetValueInner(value);
		}
		#endregion
	}
}
