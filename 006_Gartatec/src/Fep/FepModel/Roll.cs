/*
 * Models one fabric roll as a strip along x, where the roll's cuts are laid out left to right and
 * each cut spans the full roll height. A Roll keeps an ordered list of RollCut groups, and each
 * group collects layout cuts whose x ranges overlap. AddLayoutCut and RemoveLayoutCut regroup cuts
 * and keep the list sorted by left edge. The move methods and Consolidate shift groups and their
 * cuts together along x. Used length, attic and waste positions are read from the last group's
 * right edge. Both classes save and load their state through the Xmlable XML toolkit.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;

using Gartatec.Production;


namespace Gartatec.Fep.FepModel
{
	#region #### Roll
	/// <summary>
	/// Margin.Width is split between the two ends of the roll, so half of it is added before the
	/// first cut when positions are computed. Code that reads "the last roll cut" assumes _rollCuts
	/// is ordered by x, with the rightmost group last.
	/// </summary>
	[Xmlable("Roll", IsUnique = true)]
	public class Roll : IRoll
	{
		#region constructor, fields
		/// <summary>
		/// Used when an instance is built before FromXml fills it. No free area is set up here,
		/// unlike the public constructor.
		/// </summary>
		protected Roll()
		{
			_readonlyRollCuts = new ListConverter<IRollCut, IRollCut>(_rollCuts, true);
		}

		/// <summary>
		/// Only width and height are checked; the margins may be zero or negative. The free-area
		/// list starts as one rectangle of width by height.
		/// </summary>
		public Roll(double width/*not containing marginLR*/, double height/*not containing marginTB*/, double widthMargin, double heightMargin)
		{
			if (width <= 0 || height <= 0)
				throw new ArgumentException();

			_readonlyRollCuts = new ListConverter<IRollCut, IRollCut>(_rollCuts, true);

			_width = width;
			_height = height;
			_margin = new Size2d(widthMargin, heightMargin);

			InitFreeArea();
		} 

		private double _width;
		private double _height;
		private Size2d _margin;
		//内部不能使用ReadOnly对象
		private ListConverter<IRollCut, IRollCut> _readonlyRollCuts = null;
		/// <summary>
		/// Set once by MakeHalfLength and checked by CanMakeHalf, so a roll can be halved only
		/// once.
		/// </summary>
		private bool _halved = false;
		private double _atticLength = 0;
		#endregion
		#region public readonly properties
		/// <summary>
		/// 在不出现轧辊波纹、压反等的情况下，可利用裁床的最大铺布幅宽
		/// </summary>
		public double Width
		{
			get { return _width; }
		}
		/// <summary>
		/// 轧辊实际运送的幅宽（包括预留在两端的余量）
		/// </summary>
		public double MarginedWidth
		{
			get { return _width + _margin.Width; }
		}
		public double Height
		{
			get { return _height; }
		}
		/// <summary>
		/// 轧辊实际运送的总铺布长度（包括预留的上下余量）
		/// </summary>
		public double MarginedHeight
		{
			get { return _height + _margin.Height; }
		}
		public Size2d Margin
		{
			get { return _margin; }
			set { _margin = value; }
		}
		public bool Halved
		{
			get { return _halved; }
		}
		/// <summary>
		/// 此卷中已进入滑道尚未实际排料的总长度
		/// </summary>
		public double AtticLength
		{
			get { return _atticLength; }
			set { _atticLength = Math.Max(0, value); }
		}
		/// <summary>
		/// 尚未设置排料的可铺布宽度
		/// </summary>
		public double RemainedSpace
		{
			// Measured from the last roll cut's bounding right edge, not from the cuts inside it,
			// so a trimmed or widened group rect changes the result.
			get
			{
				if (_rollCuts.Count == 0)
					return Width;
				return Width - _rollCuts[_rollCuts.Count - 1].BoundingRect.Right;
			}
		}

		/// <summary>
		/// Includes the attic and the reuse rule, so a remainder too short to reuse counts the
		/// whole margined width as used.
		/// </summary>
		public double GetUsedLinearLength(IRollEstimateResult ret)
		{
			return GetUsedLinearLengthInner(ret, true, true);
		}
		/// <summary>
		/// Example: Width 1000, margin width 20, last right edge 523, round-up 10, attic 50,
		/// MinReuseLength 300. The used length rounds up to 530, leaving 1000 - 530 - 50 = 420,
		/// which is reusable. The result is 530 + 10 + 50 = 590. If MinReuseLength were 500, the
		/// result would be 1020. With no cuts and no attic, the result is 0 and no margin is added.
		/// </summary>
		private double GetUsedLinearLengthInner(IRollEstimateResult ret, bool withAttic, bool calcReuse)
		{
			if (_rollCuts.Count == 0 && !withAttic)
				return 0;

			double minReuseLength = 0;
			double lenRoundUp = 0;
			if (ret != null)
			{
				// For products sold by the box, no remainder is ever long enough to reuse, so with
				// calcReuse set the full margined width is always returned.
				minReuseLength = ret.RollProduct != null && ret.RollProduct.SellByBox
								? double.MaxValue
								: ret.LayoutOptions.MinReuseLength;
				lenRoundUp = ret.LayoutOptions.LinearLenRoundUp;
			}
			double used = _rollCuts.Count > 0 ? _rollCuts[_rollCuts.Count - 1].BoundingRect.Right : 0;
			if (GeoMath.AreGeoGreater(lenRoundUp, 0))
				used = GeoMath.RoundUpInt(used / lenRoundUp, 3) * lenRoundUp;
			double remain = Width - used;
			if (withAttic)
				remain -= AtticLength;
			if (calcReuse && GeoMath.AreGeoLess(remain, minReuseLength))
				return MarginedWidth;

			used += Margin.Width / 2.0;
			if (withAttic)
				used += AtticLength;
			// Anything reaching the end of the usable length plus the leading half margin is
			// capped to the full roll.
			if (GeoMath.AreGeoGreaterOrEqual(used, _width + _margin.Width/2))
				return MarginedWidth;
			return used;
		}
		/// <summary>
		/// The attic starts right after the placed cuts, including the rounding and the leading
		/// half margin, and the reuse rule is ignored.
		/// </summary>
		public Interval GetAtticPostion(IRollEstimateResult ret)
		{
			double used = GetUsedLinearLengthInner(ret, false, false);
			return new Interval(used, used + AtticLength);
		}
		/// <summary>
		/// The waste runs from the end of the cuts plus attic to the position where the reuse rule
		/// applies. When the remainder is reusable, both ends match and the interval is empty. Both
		/// ends are clamped to the usable end.
		/// </summary>
		public Interval GetWastePosition(IRollEstimateResult ret)
		{
			double beginPos = GetUsedLinearLengthInner(ret, true, false);
			double endPos = GetUsedLinearLengthInner(ret, true, true);
			double maxPos = _width + _margin.Width / 2;
			return new Interval(Math.Min(beginPos, maxPos), Math.Min(endPos, maxPos));
		}

		private string _dyelot = string.Empty;
		public string Dyelot
		{
			get { return _dyelot; }
			set { _dyelot = value; }
		}
		#endregion
		#region Roll Cuts / Layout cuts
		private List<IRollCut> _rollCuts = new List<IRollCut>();
		/// <summary>
		/// 包括所有RollCut对象
		/// </summary>
		public IList<IRollCut> RollCuts
		{
			get { return _readonlyRollCuts; }
		}

		/// <summary>
		/// 包括所有LayoutCut对象
		/// </summary>
		public IEnumerable<ILayoutCut> LayoutCuts
		{
			get
			{
				// The cuts are yielded lazily in roll-cut order and then in each group's own
				// order, reading the live lists on each step.
				for (int idx1 = 0; idx1 < _rollCuts.Count; idx1++)
				{
					IList<ILayoutCut> lcs = _rollCuts[idx1].LayoutCuts;
					for (int idx2 = 0; idx2 < lcs.Count; ++idx2)
						yield return lcs[idx2];
				}
			}
		}

		private List<Poly2dInfo> _freeAreas = new List<Poly2dInfo>();
		public IList<Poly2dInfo> FreeAreas
		{
			get { return _freeAreas; }
		}
		#endregion

		/// <summary>
		/// Replaces any existing free areas with a single rectangle covering the current width and
		/// height.
		/// </summary>
		protected void InitFreeArea()
		{
			_freeAreas.Clear();

			Polygon2d poly = new Polygon2d(new Rect2d(0, _height, _width, 0));

			_freeAreas.Add(poly.PolyInfo);
		}


		#region PlaceCut , AddLayoutCut
		/// <summary>
		/// Placement is done by RollLayoutObj, which may or may not accept the cut and reports this
		/// through the return value.
		/// </summary>
		public bool PlaceLayoutCut(ILayoutCut lc, bool forceOnNewRoll, double? maxDistance)
		{
			return RollLayoutObj.PlaceCut(this, lc, forceOnNewRoll, maxDistance);
		}

		public void AddLayoutCut(ILayoutCut lc)
		{
			AddLayoutCut(lc, _rollCuts, this, 0);
		}

		/// <summary>
		/// Builds a new full-height group around lc. Every existing group whose cut range overlaps
		/// lc's x range is merged into it, and the result is inserted in left-edge order. Overlap
		/// is tested against lc's own range only, not against the growing group.
		/// </summary>
		private static void AddLayoutCut(ILayoutCut lc, List<IRollCut> sortedRollCuts, IRoll roll, double from)
		{
			Rect2d rcBounding = lc.GeoInfo.BoundingRect;
			Interval rcsBounding = rcBounding.XInterval;

			IRollCut curRollCut = new RollCut(roll, new Rect2d(rcsBounding, new Interval(0, roll.Height)));
			curRollCut.AddLayoutCut(lc);

			// Example: a 60-wide cut gives tol = 6. Each group checked can only lower tol further,
			// by a tenth of its own cut length, and tol is kept at or above GEO_LEN_TOLERANCE.
			double tol = 10;
			tol = Math.Min(tol, rcsBounding.Length / 10);

			// The loop runs backwards so that RemoveAt does not shift groups not yet visited.
			for (int idx = sortedRollCuts.Count - 1; idx >= 0; --idx)
			{
				IRollCut rc = sortedRollCuts[idx];
				Interval rcr = rc.CutsInterval;

				tol = Math.Min(tol, rcr.Length / 10);
				tol = Math.Max(GeoMath.GEO_LEN_TOLERANCE, tol);

				if (GeoMath.AreGeoLess(rcr.Min, rcsBounding.Max, tol)
					&& GeoMath.AreGeoGreater(rcr.Max, rcsBounding.Min, tol))
				{
					for (int i = 0; i < rc.LayoutCuts.Count; ++i)
						curRollCut.AddLayoutCut(rc.LayoutCuts[i]);
					sortedRollCuts.RemoveAt(idx);
				}
			}

			// BinarySearch returns the complement of the insertion point when no equal left edge
			// exists, so ~idxInsert keeps the list sorted by CutsInterval.Min.
			int idxInsert = sortedRollCuts.BinarySearch(curRollCut, RollCut.ByLeftAscCmper);
			if (idxInsert < 0)
				idxInsert = ~idxInsert;

			sortedRollCuts.Insert(idxInsert, curRollCut);

			// The new group's left edge may lie inside the previous group's rect. The previous
			// rect is shortened, but never below the right end of its own cuts.
			if (idxInsert > 0)
			{
				IRollCut rcPrev = sortedRollCuts[idxInsert - 1];
				if (rcPrev.BoundingRect.Right > curRollCut.BoundingRect.Left)
				{
					// 左侧的roll cut过宽，修正。
					Rect2d da = rcPrev.BoundingRect;
					da.SetX(da.Left, Math.Max(rcPrev.CutsInterval.Max, curRollCut.BoundingRect.Left));
					rcPrev.BoundingRect = da;
				}
			}
		}
		#endregion

		/// <summary>
		/// Throws unless lc belongs to this roll. The whole group holding lc is taken out, and its
		/// other cuts are regrouped from scratch, so one group can split into several.
		/// </summary>
		public void RemoveLayoutCut(ILayoutCut lc)
		{
			if (lc == null || lc.Roll != this)
				throw new FepModelException("RemoveLayoutCut invalid layoutCut");
			IRollCut rc = lc.RollCut;
			int idxRemove = _rollCuts.IndexOf(rc);
			_rollCuts.Remove(rc);
			lc.RollCut = null;

			List<IRollCut> newRollCuts = new List<IRollCut>();

			for (int idx = 0; idx < rc.LayoutCuts.Count; ++idx)
			{
				ILayoutCut tmpLc = rc.LayoutCuts[idx];
				if (tmpLc == lc)
					continue;
				AddLayoutCut(tmpLc, newRollCuts, this, rc.BoundingRect.Left);
			}

			// The regrouped pieces go back at the old group's index, which keeps the roll's order
			// when they fall between the same neighbours.
			_rollCuts.InsertRange(idxRemove, newRollCuts);
		}

		/// <summary>
		/// Moves a group to x = 0. Each earlier group shifts right by the moved group's length, and
		/// the moved group shifts left by their total length. Returns false for null, for a group
		/// on another roll, for a group not in the list, or for a group already first.
		/// </summary>
		public bool MoveRollCutToFront(IRollCut rollCut)
		{
			if (rollCut == null || rollCut.Roll != this)
				return false;

			int idxRemove = _rollCuts.IndexOf(rollCut);

			if (idxRemove <= 0)
				return false;

			double offset = 0;
			Vector2d toBackVt = new Vector2d(rollCut.RollCutLength, 0);

			// RollCutLength depends on the previous group's right edge. Walking backwards means
			// each length is read before that neighbour moves.
			for (int idx = idxRemove - 1; idx >= 0; --idx)
			{
				IRollCut rc = _rollCuts[idx];
				offset += rc.RollCutLength;
				OffsetRollCut(rc, toBackVt);
			}

			Vector2d toFrontVt = new Vector2d(-offset, 0);
			OffsetRollCut(rollCut, toFrontVt);

			_rollCuts.RemoveAt(idxRemove);
			_rollCuts.Insert(0, rollCut);
			return true;
		}

		/// <summary>
		/// Mirrors MoveRollCutToFront. Later groups shift left by this group's length, and this
		/// group shifts right by their total length. Returns false when the group is missing or
		/// already last.
		/// </summary>
		public bool MoveRollCutToBack(IRollCut rollCut)
		{
			if (rollCut == null || rollCut.Roll != this)
				return false;
			int idxRemove = _rollCuts.IndexOf(rollCut);

			if (idxRemove < 0 || idxRemove >= _rollCuts.Count - 1)
				return false;

			double offset = 0;
			Vector2d toFrontVt = new Vector2d(-rollCut.RollCutLength, 0);

			for (int idx = _rollCuts.Count - 1; idx >= idxRemove + 1; --idx)
			{
				IRollCut rc = _rollCuts[idx];
				offset += rc.RollCutLength;
				OffsetRollCut(rc, toFrontVt);
			}

			Vector2d toBackVt = new Vector2d(offset, 0);
			OffsetRollCut(rollCut, toBackVt);

			_rollCuts.RemoveAt(idxRemove);
			_rollCuts.Add(rollCut);

			return true;
		}

		#region Consolidate
		/// <summary>
		/// 压实一个卷。删除多余的RollCut，将裁片分类，使右侧对齐到roundUp指定的长度，
		/// 并缩小RollCut宽度
		/// </summary>
		public void Consolidate(double? roundUp)
		{
			// Drops empty groups, fits each rect to its cuts, and packs the groups end to end from
			// x = 0 in list order.
			double offset = 0;
			for (int idxRollCut = 0; idxRollCut < _rollCuts.Count; ++idxRollCut)
			{
				IRollCut rc = _rollCuts[idxRollCut];
				if (rc.LayoutCuts.Count == 0)
				{
					_rollCuts.RemoveAt(idxRollCut);
					--idxRollCut;
					continue;
				}

				bool staggerCut = false;

				Rect2d rcl = rc.LayoutCuts[0].GeoInfo.BoundingRect;
				staggerCut = staggerCut || IsStaggerCutInternal(rc.LayoutCuts[0]);

				for (int idxL = 1; idxL < rc.LayoutCuts.Count; ++idxL)
				{
					rcl.ExpandToInclude(rc.LayoutCuts[idxL].GeoInfo.BoundingRect);
					staggerCut = staggerCut || IsStaggerCutInternal(rc.LayoutCuts[idxL]);
				}

				if (staggerCut == false && roundUp != null)
				{
					// 交错裁片不进行压边
					double rcWidth = rcl.Width;
					// Example: for the first group, cuts span 12..95 with margin width 20, so
					// rcWidth = 83 + 10 = 93. With roundUp 10, widthTo = 100. The left edge moves
					// to 12 + 93 - 100 = 5, so rect plus half margin is 100. Only the left edge
					// moves.
					if (idxRollCut == 0)
						rcWidth += _margin.Width / 2.0;
					double widthTo = GeoMath.RoundUpInt(rcWidth / roundUp.Value, 3) * roundUp.Value;
					rcl.SetX(rcl.Left + rcWidth - widthTo, rcl.Right);
				}

				Rect2d rcNew = rc.BoundingRect;
				rcNew.SetX(rcl.Left, rcl.Right);
				rc.BoundingRect = rcNew;
				// Offset moves both the cuts and the rect, so each group's left edge lands on the
				// running offset.
				rc.Offset(offset - rcl.Left);
				offset += rcl.Width;
			}
		}
		#endregion

		/// <summary>
		/// Example: width 1000, margin 20 gives (1000 + 20) / 2 - 20 = 490. The margin argument is
		/// separate from the Margin property. Free areas are clipped to the shorter roll, and an
		/// area with a null intersection is dropped.
		/// </summary>
		public bool MakeHalfLength(double margin)
		{
			if (!CanMakeHalf(margin))
				return false;

			_width = (_width + margin) / 2.0 - margin;

			Rect2d rv = new Rect2d(0, _height, _width, 0);
			Poly2dInfo poly = new Polygon2d(rv).PolyInfo;

			for (int idx = _freeAreas.Count - 1; idx >= 0; --idx)
			{
				Poly2dInfo polyFree = _freeAreas[idx];
				polyFree &= poly;
				if (polyFree == null)
					_freeAreas.RemoveAt(idx);
				else
					_freeAreas[idx] = polyFree;
			}

			_halved = true;

			return true;
		}

		/// <summary>
		/// A roll with no cuts needs more than two margins of width. Otherwise the last group must
		/// end within the halved width.
		/// </summary>
		private bool CanMakeHalf(double margin)
		{
			if (_halved)
				return false;
			if (_rollCuts.Count == 0)
				return Width > margin * 2.0;
			else if (_rollCuts[_rollCuts.Count - 1].BoundingRect.Right <= (_width + margin) / 2.0 - margin)
				return true;

			return false;
		}
		
		/// <summary>
		/// Moves the group rect and every cut's geometry together. The rect is read, offset and
		/// written back through the property.
		/// </summary>
		private static void OffsetRollCut(IRollCut rollCut, Vector2d vt)
		{
			Rect2d rc = rollCut.BoundingRect;
			rc.Offset(vt);
			rollCut.BoundingRect = rc;

			foreach (ILayoutCut lc in rollCut.LayoutCuts)
				lc.GeoInfo.Offset(vt);
		}


		#region Xml IO
		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// A missing dyeLot attribute leaves Dyelot null, which ToXml then omits. A missing
			// width or height keeps the current value.
			_dyelot = xmlEle.HasAttribute("dyeLot") ? XmlToolkit.GetAttribute(xmlEle, "dyeLot") : null;
			_width = XmlToolkit.GetDoubleAttribute(xmlEle, "width", _width);
			_height = XmlToolkit.GetDoubleAttribute(xmlEle, "height", _height);
			_margin = XmlGeoToolkit.GetSize2dAttribute(xmlEle, "margin", default(Size2d));
			_halved = XmlToolkit.GetBoolAttribute(xmlEle, "halved", false);
			_atticLength = XmlToolkit.GetDoubleAttribute(xmlEle, "atticLength", 0);
			// Free areas are neither written nor read. A roll loaded through the protected
			// constructor keeps an empty free-area list until InitFreeArea runs.
			XmlToolkit.FromChildElement(xmlEle, cnt, "rollCuts", _rollCuts);
		}
		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			if (_dyelot != null)
				XmlToolkit.SetAttribute(xmlEle, "dyeLot", _dyelot);
			XmlToolkit.SetAttribute(xmlEle, "width", _width);
			XmlToolkit.SetAttribute(xmlEle, "height", _height);
			XmlGeoToolkit.SetAttribute(xmlEle, "margin", _margin);
			XmlToolkit.SetAttribute(xmlEle, "halved", _halved, false);
			XmlToolkit.SetAttribute(xmlEle, "atticLength", _atticLength, 0);
			XmlToolkit.ToChildElement(xmlEle, cnt, "rollCuts", _rollCuts);
			// Skip freeAreas
		}
		#endregion

		/// <summary>
		/// Appends without merging or sorting. The caller must keep the x order that RemainedSpace
		/// and the used-length methods read from the last entry.
		/// </summary>
		public void AddRollCut(IRollCut rc)
		{
			_rollCuts.Add(rc);
		}

		/// <summary>
		/// True only when the layout cut's Cut has a parent plan region marked as a stagger cut. A
		/// null layout cut passes null to the lookup.
		/// </summary>
		internal static bool IsStaggerCutInternal(ILayoutCut layoutCut)
		{
			return Model.Shape.GetParentShape<IPlanRegion>(layoutCut == null ? null : layoutCut.Cut) is IPlanRegion pr && pr.IsStaggerCut;
		}
	}
	#endregion

	#region  RollCut
	/// <summary>
	/// A group of layout cuts on a roll. Its rect spans their x range and, when built by
	/// Roll.AddLayoutCut, the full roll height.
	/// </summary>
	[Xmlable("RollCut", IsUnique = true)]
	internal class RollCut : IRollCut
	{
		#region ByLeftAscCmper
		private sealed class RollCutsByLeftAscCmper : IComparer<IRollCut>
		{
			public int Compare(IRollCut lhs, IRollCut rhs)
			{
				return CompareRollCutsByLeftAsc(lhs, rhs);
			}
		}
		private static RollCutsByLeftAscCmper _rollCutsByLeftAscCmper = new RollCutsByLeftAscCmper();
		#endregion
		#region constructor , fields
		protected RollCut()
		{
			_readOnlyCuts = new ListConverter<ILayoutCut, ILayoutCut>(_layoutCuts, true);
		}
		public RollCut(IRoll roll, Rect2d rc)
		{
			_roll = roll;
			_boundingRect = rc;

			_readOnlyCuts = new ListConverter<ILayoutCut, ILayoutCut>(_layoutCuts, true);
		}

		private IRoll _roll;
		private Rect2d _boundingRect;
		//内部不能使用ReadOnly对象
		private ListConverter<ILayoutCut, ILayoutCut> _readOnlyCuts = null;
		#endregion

		#region public readonly properties
		public IRoll Roll
		{
			get { return _roll; }
			set { _roll = value; }
		}

		public Rect2d BoundingRect
		{
			get { return _boundingRect; }
			set { _boundingRect = value; }
		}

		/// <summary>
		/// Measured from the previous group's right edge, or from 0 for the first group or a group
		/// with no roll. Each call does a linear IndexOf over the roll's groups.
		/// </summary>
		public double RollCutLength
		{
			get
			{
				IRoll roll = Roll;
				IRollCut rcPrev = null;
				if (roll != null)
				{
					int idxThis = roll.RollCuts.IndexOf(this);
					if (idxThis > 0)
						rcPrev = roll.RollCuts[idxThis - 1];
				}
				double widthPrev = (rcPrev == null) ? 0 : rcPrev.BoundingRect.Right;
				return BoundingRect.Right - widthPrev;
			}
		}

		/// <summary>
		/// The same as BoundingRect, except the left edge is pulled back to the previous group's
		/// right edge, so any gap is included.
		/// </summary>
		public Rect2d RollCutRect
		{
			get
			{
				IRoll roll = Roll;
				IRollCut rcPrev = null;
				if (roll != null)
				{
					int idxThis = roll.RollCuts.IndexOf(this);
					if (idxThis > 0)
						rcPrev = roll.RollCuts[idxThis - 1];
				}
				double widthPrev = (rcPrev == null) ? 0 : rcPrev.BoundingRect.Right;
				Rect2d rc = BoundingRect;
				rc.SetX(widthPrev, rc.Right);
				return rc;
			}
		}


		/// <summary>
		/// The union of the cuts' x ranges, or default(Interval) when there are none. This can
		/// differ from BoundingRect, which may have been trimmed or padded.
		/// </summary>
		public Interval CutsInterval
		{
			get
			{
				if (_layoutCuts.Count == 0)
					return default(Interval);
				Interval rcr = _layoutCuts[0].GeoInfo.BoundingRect.XInterval;
				for (int idx = 1; idx < _layoutCuts.Count; ++idx)
					rcr.ExpandToInclude(_layoutCuts[idx].GeoInfo.BoundingRect.XInterval);
				return rcr;
			}
		}
		#endregion

		private List<ILayoutCut> _layoutCuts = new List<ILayoutCut>();

		public IList<ILayoutCut> LayoutCuts
		{
			get { return _readOnlyCuts; }
		}

		/// <summary>
		/// The rect only grows here. The cut's RollCut back-reference is set to this group.
		/// </summary>
		public void AddLayoutCut(ILayoutCut lc)
		{
			_layoutCuts.Add(lc);
			_boundingRect.ExpandToInclude(lc.GeoInfo.BoundingRect);
			lc.RollCut = this;
		}

		public void Offset(double x)
		{
			Vector2d vt = new Vector2d(x, 0);

			for (int idxLc = 0; idxLc < _layoutCuts.Count; ++idxLc)
			{
				ILayoutCut lc = _layoutCuts[idxLc];
				lc.GeoInfo.Offset(vt);
			}
			_boundingRect.Offset(vt);
		}

		/// <summary>
		/// LayoutResult中每项概况按次序进行编号
		/// </summary>
		private int _indexInAllRolls = -1;
		public int IndexInAllRolls
		{
			get { return _indexInAllRolls; }
			set { _indexInAllRolls = value; }
		}

		/// <summary>
		/// 获得该卷概况在印花裁剪模板（prt file）中匹配的字符。
		/// </summary>
		public string RollCutLabel
		{
			get { return CutLabeling.GetRollCutLabel(this); }
		}



		/// <summary>
		/// Orders cuts by left edge, then bottom, then right, then top. Returns 0 only when all
		/// four are equal.
		/// </summary>
		private static int CompareLayoutCutPos(ILayoutCut lhs, ILayoutCut rhs)
		{
			Rect2d rlhs = lhs.GeoInfo.BoundingRect;
			Rect2d rrhs = rhs.GeoInfo.BoundingRect;
			if (rlhs.Left < rrhs.Left)
				return -1;
			if (rlhs.Left > rrhs.Left)
				return 1;
			if (rlhs.Bottom < rrhs.Bottom)
				return -1;
			if (rlhs.Bottom > rrhs.Bottom)
				return 1;
			if (rlhs.Right < rrhs.Right)
				return -1;
			if (rlhs.Right > rrhs.Right)
				return 1;
			if (rlhs.Top < rrhs.Top)
				return -1;
			if (rlhs.Top > rrhs.Top)
				return 1;
			return 0;
		}

		public void SortLayoutCutsByPos()
		{
			_layoutCuts.Sort(CompareLayoutCutPos);
		}

		#region work
		#region Xml IO
		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// An indexInAllRolls attribute that is not present reads as -1, the same as the
			// field's initial value.
			_roll = XmlToolkit.FromChildElement(xmlEle, cnt, "roll") as IRoll;
			_boundingRect = XmlGeoToolkit.GetRect2dAttribute(xmlEle, "rect", _boundingRect);
			XmlToolkit.FromChildElement(xmlEle, cnt, "layoutCuts", _layoutCuts);
			_indexInAllRolls = XmlToolkit.GetInt32Attribute(xmlEle, "indexInAllRolls", -1);
		}
		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "roll", _roll);
			XmlGeoToolkit.SetAttribute(xmlEle, "rect", _boundingRect);
			XmlToolkit.ToChildElement(xmlEle, cnt, "layoutCuts", _layoutCuts);
			XmlToolkit.SetAttribute(xmlEle, "indexInAllRolls", _indexInAllRolls);
		}
		#endregion

		/// <summary>
		/// Compares groups by the left end of their cut range, not by their rect. This is the order
		/// AddLayoutCut's binary search relies on.
		/// </summary>
		public static int CompareRollCutsByLeftAsc(IRollCut lhs, IRollCut rhs)
		{
			double lLeft = lhs.CutsInterval.Min;
			double rLeft = rhs.CutsInterval.Min;
			if (lLeft < rLeft)
				return -1;
			if (lLeft > rLeft)
				return 1;
			return 0;
		}

		public static IComparer<IRollCut> ByLeftAscCmper
		{
			get { return _rollCutsByLeftAscCmper; }
		}
		#endregion
	}
	#endregion
}
