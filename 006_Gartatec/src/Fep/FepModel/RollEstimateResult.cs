/*
 * Estimates how much roll material an estimate area needs. Each assigned plan region's cuts are
 * expanded by margins into layout cuts and gathered into groups by a parent shape that depends on
 * the roll-cut option. The groups are laid onto rolls through RollsData and compacted into _rolls,
 * which is then given attic stock. Cuts are grouped, and usage is spread over the assignments and
 * add-on products. In auto-direction mode a horizontal and a vertical trial run on temporary
 * results; the loser's recorded model changes are undone and the winner's outputs are copied in.
 * _rolls is the shared state: index labels written from it onto cuts let GetLayoutCut map a cut
 * back to its layout cut, and the whole result is saved to and loaded from XML.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using Gartatec.Fep;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.GeometryLib.Skeleton;
using Gartatec.Measurement;
using Gartatec.Production;
using Gartatec.Revertible;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("RollResult", IsUnique = false, OnlyRefByOwner = true)]
	class RollEstimateResult : AreaEstimateResult, IRollEstimateResult
	{
		#region Private Nested Class

		/// <summary>
		/// Singly linked list with head and tail, so two groups can be joined in constant time;
		/// GroupCuts uses these lists as merge-able cut groups.
		/// </summary>
		class CutLinkedList
		{
			public CutLinkedListNode Head { get; set; }
			public CutLinkedListNode Tail { get; set; }

			public CutLinkedList(ICut cut)
			{
				Head = new CutLinkedListNode(cut);
				Tail = Head;
			}

			/// <summary>
			/// Links rhs's nodes after this tail without clearing rhs, so rhs's nodes become
			/// shared; merging a list into itself is ignored because it would link the tail back to
			/// the head and form a cycle.
			/// </summary>
			public void Merge(CutLinkedList rhs)
			{
				if (rhs == null || rhs == this) return;
				Tail.Next = rhs.Head;
				Tail = rhs.Tail;
			}
		}

		class CutLinkedListNode
		{
			public ICut Cut { get; set; }
			public CutLinkedListNode Next { get; set; }

			public CutLinkedListNode(ICut cut) { Cut = cut; }
		}

		#endregion

		#region Nested Types

		/// <summary>
		/// 对应要做的layout cut,涉及parent上显示的信息情况，一次仅产出floor/layer/masterplan
		/// </summary>
		protected class ShapeLayoutCuts
		{
			private IShape _parent; //layer or masterplan or floor, 代表显示的cut parent
			private int _duplication;   //1 or parent's duplication;
			private bool _isStaggerCut;
			private List<ILayoutCut> _lst = new List<ILayoutCut>();

			public ShapeLayoutCuts(IShape parent)
			{
				_parent = parent;
				// The parent counts as a stagger group only when it is a plan region whose
				// IsStaggerCut is set.
				_isStaggerCut = IsStaggerPlanRegion(parent as IPlanRegion) != null;

				// Group duplication comes from the layer's Duplication, the top-level shape's
				// GetDuplication, or for a stagger region its top-level shape's duplication; a
				// floor or null parent gives 1.
				if (_parent is ILayer)
					_duplication = (_parent as ILayer).Duplication;
				else if (_parent is ITopLevelShape)
					_duplication = (_parent as ITopLevelShape).GetDuplication();
				else if (_isStaggerCut)
					_duplication = _parent.GetTopLevelShape().GetDuplication();
				else
					_duplication = 1;
			}

			/// <summary>
			/// Returns how many copies of an assignment's cuts go into this group. Under a layer,
			/// each room's own Duplication is copied (1 without a top-level shape), while the
			/// layer's repeat is carried by the group Duplication. Under a top-level or stagger
			/// parent one copy is made, since Duplication already covers it. Otherwise the
			/// assignment's full duplication is copied. Example: a layer with Duplication 2 holding
			/// a room with Duplication 3 lays each cut 3 times in a group whose Duplication is 2.
			/// </summary>
			public int GetCutTimes(IAssignment ag)
			{
				if (_parent is ILayer)
				{
					ITopLevelShape tls = ag.AssignShape.GetTopLevelShape();
					return tls == null ? 1 : tls.Duplication;
				}

				if (_parent is ITopLevelShape || _isStaggerCut)
					return 1;
				return FepShape.GetDuplication(ag);
			}

			/// <summary>
			/// 父Cut的容积，layer或master plan
			/// </summary>
			public IShape Parent { get { return _parent; } }

			/// <summary>
			/// cuts, cuts parent 是layer (change parent from masterplan to layer,rabbit 24735)
			/// </summary>
			public List<ILayoutCut> LayoutCuts { get { return _lst; } }

			/// <summary>
			/// 需要复制的倍数
			/// </summary>
			public int Duplication { get { return _duplication; } }

			public bool IsStaggerCut { get { return _isStaggerCut; } }
		}

		#endregion

		#region Private Variables

		/// <summary>
		/// Maps an assigned shape to the parent that bounds a roll-cut group; consecutive
		/// assignments with the same result share one group.
		/// </summary>
		delegate IShape AssignmentShapeGetParent(IPlanShape ps);

		/// <summary>
		/// Working state for GroupCuts: lstGroup holds each live group in creation order, and dict
		/// maps every cut seen so far to the list that currently holds it.
		/// </summary>
		struct la
		{
			public List<CutLinkedList> lstGroup;
			public Dictionary<ICut, CutLinkedList> dict;
		}

		/// <summary>
		/// Number of groups found by the last GroupCuts; 0 means grouping is off or nothing was
		/// grouped.
		/// </summary>
		protected int _cutGroupCount;
		protected double _seamLength;
		protected RollEstDirection _estDirection = RollEstDirection.None;
		/// <summary>
		/// Set on each ReEstimate; ShiftLayoutDirection clears it, because a changed direction
		/// invalidates the existing layout.
		/// </summary>
		protected bool _tryProgressiveLayout = false;
		protected LayoutSetting _layoutSetting = new LayoutSetting();
		protected bool _layoutCutsChanged = false;
		/// <summary>
		/// Once DetectAutoDir clears this flag, it stays false, because DetectAutoDir returns
		/// early; only FromXml can set it again.
		/// </summary>
		protected bool _autoSelDir = true;
		protected List<IRoll> _rolls = new List<IRoll>();

		#endregion

		protected RollEstimateResult()
		{
		}

		/// <summary>
		/// Throws ArgumentException unless the product is a roll product. It starts from the global
		/// layout setting for that product; for patterned products the pattern match width and
		/// length are multiplied by the product's horizontal and vertical repeats, e.g. a match
		/// width of 2 with a repeat of 30 becomes 60.
		/// </summary>
		public RollEstimateResult(IEstimateArea ea, IProduct prod, bool isAddon)
			: base(ea, prod, isAddon)
		{
			IRollProduct rp = prod as IRollProduct;
			if (rp == null) throw new System.ArgumentException();
			_layoutSetting.CopyFrom(FepShape.Settings.GetLayoutSetting(rp));
			if (rp.HasPattern)
			{
				_layoutSetting.PatternMatchWidth = PrecisionDouble.Multiply(_layoutSetting.PatternMatchWidth, rp.PreHoriRepeat);
				_layoutSetting.PatternMatchLength = PrecisionDouble.Multiply(_layoutSetting.PatternMatchLength, rp.PreVertRepeat);
			}
		}

		/// <summary>
		/// Copies only what a trial estimate needs as input: the direction and the layout settings.
		/// </summary>
		protected void CopyInputDataFrom(RollEstimateResult rhs)
		{
			_estDirection = rhs._estDirection;
			_layoutSetting.CopyFrom(rhs._layoutSetting);
		}

		/// <summary>
		/// Adopts a trial's outputs: the same roll objects (the list's contents are copied in), the
		/// group count, the original quantity and the error state.
		/// </summary>
		protected void CopyOutPutDataFrom(RollEstimateResult rhs)
		{
			_rolls.Clear();
			_rolls.AddRange(rhs._rolls);
			_cutGroupCount = rhs._cutGroupCount;
			this.OriginalQuantity = rhs.OriginalQuantity;
			this.Error = rhs.Error;
			this.LastErrorShape = rhs.LastErrorShape;
		}

		#region IRollEstimateResult

		public IRollProduct RollProduct
		{
			get { return Product as IRollProduct; }
		}

		public double DefaultRollLength
		{
			get { return RollProduct.EstimatingLength; }
		}

		public double RollHeight { get { return RollProduct.EstimatingWidth; } }

		public RollEstDirection EstDirection
		{
			get { return _estDirection; }
			set { _estDirection = value; }
		}

		public LayoutSetting LayoutOptions { get { return _layoutSetting; } }

		public bool LayoutCutsChanged
		{
			get { return _layoutCutsChanged; }
			set { _layoutCutsChanged = value; }
		}

		/// <summary>
		/// True only when roll length comes from roll allocation and at least one allocation entry
		/// has a dye lot number that is not blank after trimming. Dye-lot allocation forces cuts by
		/// room and turns grouping off.
		/// </summary>
		protected bool IsDyeLotAllocation
		{
			get
			{
				if (LayoutOptions.RollLengthOption != RollLengthOption.RollAllocation) return false;
				IList<RollAllocationData> datas = LayoutOptions.AllocationInfo.Datas;
				if (datas == null) return false;
				for (int i = 0; i < datas.Count; i++)
				{
					string dyeLotNum = datas[i].DyeLotNum.Trim();
					if (!string.IsNullOrEmpty(dyeLotNum))
						return true;
				}
				return false;
			}
		}

		#endregion

		#region IRollEstimateResult Members

		public System.Collections.Generic.IList<IRoll> Rolls
		{
			get { return _rolls; }
		}

		/// <summary>
		/// 分组切割材料数
		/// </summary>
		public int CutGroupCount { get { return _cutGroupCount; } }

		/// <summary>
		/// 此订单是否有分组设定
		/// </summary>
		public bool HasCutGroup { get { return _cutGroupCount > 0; } }

		/// <summary>
		/// Appends a default-length roll, then reruns attic stock and usage without regrouping. The
		/// new roll survives ApplyAtticStock because it is the empty last roll.
		/// </summary>
		public IRoll AppendEmptyRoll()
		{
			IRoll r = AppendEmptyRollInner();
			NotifyLayoutChanged(false, false); //FEP28921
			return r;
		}

		private IRoll AppendEmptyRollInner()
		{
			IRoll roll = new Roll(DefaultRollLength, RollProduct.EstimatingWidth, RollProduct.LengthMargin, RollProduct.WidthMargin);
			_rolls.Add(roll);
			return roll;
		}

		public int GetRollIndex(IRoll roll)
		{
			return _rolls.IndexOf(roll);
		}

		/// <summary>
		/// The global index is the number of roll cuts in all earlier rolls plus the index inside
		/// the owning roll. With rolls holding 3 and 2 cuts, the second cut of the second roll
		/// gives 3 + 1 = 4. Returns -1 when the owning roll is not in _rolls.
		/// </summary>
		public int GetRollCutIndex(IRollCut rollCut)
		{
			int globalIndex = 0;
			for (int i = 0; i < _rolls.Count; i++)
			{
				IRoll r = _rolls[i];
				if (rollCut.Roll == r)
				{
					globalIndex += r.RollCuts.IndexOf(rollCut);
					return globalIndex;
				}
				globalIndex += r.RollCuts.Count;
			}
			return -1;
		}

		/// <summary>
		/// 根据cut获取对应的layoutcut，比如，在roll中selection layoutcut
		/// </summary>
		public ILayoutCut GetLayoutCut(ICut cut)
		{
			// Relies on the indices written by UpdateCutLabelInfo. It subtracts each roll's cut
			// count until the global index falls inside a roll: index 4 over rolls with 3 and 2
			// cuts becomes 1 in the second roll.
			if (cut == null) return null;
			if (cut.RollCutIndexInAllRolls >= 0 && cut.PieceCutIndexInRollCut >= 0)
			{
				IRollCut rollCut = null;
				int gi = cut.RollCutIndexInAllRolls;
				for (int i = 0; rollCut == null && i < _rolls.Count; i++)
				{
					if (gi < 0) break;
					IRoll r = _rolls[i];
					if (gi >= r.RollCuts.Count) gi -= r.RollCuts.Count;
					else rollCut = r.RollCuts[gi];
				}
				if (rollCut != null)
				{
					if (cut.PieceCutIndexInRollCut < rollCut.LayoutCuts.Count)
					{
						ILayoutCut lc = rollCut.LayoutCuts[cut.PieceCutIndexInRollCut];
						// The layout cut found must point back to this cut, so stale indices give
						// null instead of a wrong layout cut.
						if (lc.Cut == cut)
							return lc;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 获准目标某个shape对应的layoutcut,比如：根据floorCut选择收集对应的layoutcuts,
		/// 因为rollCut是统一在RollDataView中layout,首先需要加到RollDataView中，从CutUsageDetailsTab分析得来
		/// </summary>
		public void GetLayoutCuts(IShape cutParent, IList<ILayoutCut> lcs)
		{
			// The output list is always cleared first, so a null parent leaves it empty.
			lcs.Clear();
			if (cutParent == null) return;
			for (int i = 0; i < _rolls.Count; i++)
			{
				IRoll r = _rolls[i];
				for (int j = 0; j < r.RollCuts.Count; j++)
				{
					IRollCut rc = r.RollCuts[j];
					for (int k = 0; k < rc.LayoutCuts.Count; k++)
					{
						ILayoutCut lc = rc.LayoutCuts[k];
						if (Shape.HasRelationship(cutParent, lc.Cut))
							lcs.Add(lc);
					}
				}
			}
		}

		/// <summary>
		/// 当rollcut的长度未归一化的时候
		/// 将其归一化，使之符合实际的长度
		/// </summary>
		public void ConsolidateRolls()
		{
			double? roundUpLength; 
			roundUpLength = null; 
			// Rounding applies only when RollCutRoundUp is above zero; otherwise null is passed
			// and each roll consolidates without rounding.
			if (GeoMath.AreGeoGreater(_layoutSetting.RollCutRoundUp, 0)) roundUpLength = _layoutSetting.RollCutRoundUp;
			foreach (IRoll r in _rolls)
				r.Consolidate(roundUpLength);
			NotifyLayoutChanged(false, true); //因为scrap、waste等计算方式有所不同，故手动修正后需重新估算
		}

		public double UsedLinearLength
		{
			get
			{
				// With no rolls, an area no longer listed in the model falls back to Usage divided
				// by the product width. An area still in the model with no rolls gives 0 from the
				// sum below.
				if (_rolls.Count == 0)
				{
					List<IEstimateArea> eer = new List<IEstimateArea>(EstimateArea.Model.EstimateAreas);
					if (!eer.Contains(EstimateArea))
						return Usage / RollProduct.Width;
				}
				double sum = 0;
				for (int i = 0; i < _rolls.Count; i++)
				{
					sum += _rolls[i].GetUsedLinearLength(this);
				}
				return sum;
			}
		}

		/// <summary>
		/// Boxed usage equals UsedLinearLength times the product width, since the boxed length is
		/// the plain used length.
		/// </summary>
		public override double BoxedUsage { get { return BoxedUsedLinearLength * RollProduct.Width; } }

		public double BoxedUsedLinearLength { get { return UsedLinearLength; } }

		public string UsedLinearLengthString
		{
			get
			{
				// Formats as width, "x", then used length, each through Measure.LengthToString.
				StringBuilder sb = new StringBuilder();
				sb.Append(Measure.LengthToString(RollProduct.PreWidth));
				sb.Append("x");
				sb.Append(Measure.LengthToString(BoxedUsedLinearLength));
				return sb.ToString();
			}
		}

		#endregion

		public override void ReEstimate(bool commandEnabled)
		{
			// Nothing happens unless the result is dirty. Progressive layout is tried only when
			// layout cuts were not changed by hand and the general setting allows it. Auto
			// direction is chosen only when progressive layout is off and DetectAutoDir agrees.
			if (!Dirty) return;
			_tryProgressiveLayout = !_layoutCutsChanged && FepShapeSettings.GeneralSetting.ProgressiveAutoLayout;
			if (!_tryProgressiveLayout && DetectAutoDir())
				EstDirection = RollEstDirection.Auto;
			Estimate(commandEnabled);
		}

		protected bool DetectAutoDir()
		{
			// Auto direction is kept only while every assigned plan region has both
			// AutoOptimizeSeam and AutoLayoutDir set. Assignments that are not plan regions are
			// skipped, and one region failing the test clears _autoSelDir for good.
			if (!_autoSelDir) return false;
			bool bHasMorePriority = false;
			foreach (IAssignment ag in GetAssignments())
			{
				IPlanRegion pr = ag.AssignShape as IPlanRegion;
				if (pr == null) continue;

				if (pr.AutoOptimizeSeam && pr.AutoLayoutDir) continue;
				bHasMorePriority = true;
				break;
			}
			_autoSelDir = !bHasMorePriority;
			return _autoSelDir;
		}

		protected override void DoEstimate(bool commandEnabled)
		{
			EstimatingEventArgs args = new EstimatingEventArgs(this);
			EstimateInner(commandEnabled, args);
			NotifyEstimateResultChanged();
		}

		protected void EstimateInner(bool commandEnabled, EstimatingEventArgs args)
		{
			// Dirty stays true until a branch finishes, so a cancel or a refused OnEstimating
			// leaves the result needing estimation. OriginalQuantity is zeroed so
			// PrepareLayoutCuts sums it afresh.
			Dirty = true;
			OriginalQuantity = 0;
			if (_estDirection == RollEstDirection.Auto && commandEnabled)
			{
				IFepModel model = EstimateArea.Model;
				// The command's changes at this point are the baseline; each trial's own changes
				// are the ones recorded after that count.
				Command cmd = ((IRevertibleArea)model).CommandMgr.CurrentCommand;
				List<Change> saveChanges = new List<Change>();
				cmd.GetChanges(saveChanges);
				// Each trial is a fresh, non-add-on result carrying this result's direction and
				// settings, forced to one fixed direction.
				RollEstimateResult estimateH = new RollEstimateResult(EstimateArea, Product, false);
				estimateH.CopyInputDataFrom(this);
				estimateH._estDirection = RollEstDirection.Horizontal;
				if (!OnEstimating(args)) return; //show progressive
				estimateH.EstimateInner(commandEnabled, args);
				if (args.IsCanceled) return;
				List<Change> tmpEG1 = new List<Change>();
				cmd.GetChanges(tmpEG1);
				// The horizontal trial's changes are undone and the command is reset to the
				// baseline, so the vertical trial starts from the same model state.
				tmpEG1.RemoveRange(0, saveChanges.Count);
				Change.UndoChanges(tmpEG1);
				cmd.SetChanges(saveChanges);
				RollEstimateResult estimateV = new RollEstimateResult(EstimateArea, Product, false);
				estimateV.CopyInputDataFrom(this);
				estimateV._estDirection = RollEstDirection.Vertical;
				if (!OnEstimating(args)) return; //show progressive
				estimateV.EstimateInner(commandEnabled, args);
				if (args.IsCanceled) return;
				// Horizontal wins when only the vertical trial has failed cuts, or when both have
				// the same error state and horizontal uses no more length; ties go to horizontal.
				if (!estimateH.HasErrorCut && estimateV.HasErrorCut ||
					estimateH.HasErrorCut == estimateV.HasErrorCut && estimateH.UsedLinearLength <= estimateV.UsedLinearLength)
				{
					// The vertical trial's changes are still applied to the model, so they are
					// undone and the saved horizontal changes are appended and redone, leaving the
					// model matching the chosen layout.
					List<Change> backupChanges = new List<Change>();
					cmd.GetChanges(backupChanges);
					backupChanges.RemoveRange(0, saveChanges.Count);
					Change.UndoChanges(backupChanges);
					cmd.SetChanges(saveChanges);
					cmd.AppendChanges(tmpEG1);
					Change.RedoChanges(tmpEG1);
					CopyOutPutDataFrom(estimateH);
					IList<IAssignment> agsh = GetAssignments();
					EstimateAllAddonProducts(agsh);
					UpdateCutLabelInfo();
				}
				else
				{
					// Vertical ran last, so its changes are already in the model and only the
					// outputs need copying.
					CopyOutPutDataFrom(estimateV);
					IList<IAssignment> agsv = GetAssignments();
					EstimateAllAddonProducts(agsv);
					UpdateCutLabelInfo();
				}
				// Direction returns to None, so the next estimate is not auto unless ReEstimate
				// chooses it again.
				_estDirection = RollEstDirection.None;
				Dirty = false;
			}
			else
			{
				IList<IAssignment> ags = GetAssignments();
				// Direction shifts and auto-seam removal change plan regions, so they run only
				// when changes can be recorded in a command.
				if (commandEnabled)
				{
					ShiftLayoutDirection(ags);
					RemoveAutoSeams(ags);
				}
				_layoutCutsChanged = false;
				List<ShapeLayoutCuts> lcs = PrepareLayoutCutsAndOrignialQty(ags);

				// Layout may change LayoutOptions while it runs; they are restored even when an
				// exception escapes.
				LayoutSetting save = new LayoutSetting(LayoutOptions);
				try { EstimateLayoutCuts(lcs, commandEnabled, args); }
				finally { LayoutOptions.CopyFrom(save); }

				// On cancel, _rolls keeps its earlier contents, because EstimateLayoutCuts returns
				// before replacing them.
				if (args.IsCanceled) return;
				ApplyAtticStock();
				GroupCuts();
				EstimateAllAddonProducts(ags);
				UpdateCutLabelInfo();
				_estDirection = RollEstDirection.None;
				Error = ResultError.None;
				LastErrorShape = string.Empty;

				// Used as a set of the distinct plan regions that have cuts on any roll.
				Dictionary<IPlanRegion, object> pieceRegions = new Dictionary<IPlanRegion, object>();
				foreach (IRoll r in this.Rolls)
				{
					foreach (ILayoutCut lc in r.LayoutCuts)
					{
						IPlanRegion pr = lc.Cut.GetParentShape<IPlanRegion>();
						if (pr != null)
							pieceRegions[pr] = null;

						// Any failed layout cut sets the ErrorCut flag; LastErrorShape ends up
						// naming the last failed cut.
						if (lc.Failed)
						{
							Error |= ResultError.ErrorCut;
							LastErrorShape = GetErrorShapeName(lc.Cut);
						}
					}
				}
				// Only the first self-covering region found is recorded, since the loop stops
				// there.
				foreach (IPlanRegion pr in pieceRegions.Keys)
				{
					if (IsSelfCovingOnConcave(pr))
					{
						Error |= ResultError.SelfCovingConcave;
						LastErrorShape = GetErrorShapeName(pr);
						break;
					}
				}
				Dirty = false;
			}
		}

		/// <summary>
		/// 判断pr上其某个顶点是否为退化顶点，即主要是指无切缝缩进时planregion相应顶点会退化为尖角市的情况
		/// 此时可以确认此planregion边界可能会和拼接地样产生拼不齐的情况
		/// 前提：planregion为自动布缝，且缩进含非0值
		/// </summary>
		public static bool IsSelfCovingOnConcave(IPlanRegion pr)
		{
			// Applies only to regions whose parent is a floor with SelfCovingSize set; anything
			// else returns false.
			if (pr == null)
				return false;
			IFepFloor floor = pr.Parent as IFepFloor;
			if (floor == null)
				return false;
			if (!floor.SelfCovingSize.HasValue)
				return false;

			//3.如果某点removed（moveToCenter情况）而从而无法连线的话，就应该出现暴缝而产生error;比如：boomerang
			if (pr.IsDegeneratedSelfCoving)
				return true;

			Poly2dInfo poly = pr.GeoRegion.PolyInfo;
			for (int i = 0; i < poly.PolyLineCount; i++)
			{
				Line2dObj line = poly.PolyLines[i];	
				//1.存在弓形
				if (line.IsValidArc)
				{
					Arc2dAbs arc = line as Arc2dAbs;
					if (arc.IsClockwise)
						return true;
				}

				//2.存在凹角
				if (poly.IsConvex(i) != false)
					continue;
				Line2dObj prevLine = poly.PolyLines[poly.GetPrevLineIndex(i)];
				IPlanLine pl1 = line as IPlanLine;
				IPlanLine pl2 = prevLine as IPlanLine;
				// A concave vertex counts only when both edges meeting at it are plan lines whose
				// source lines are floor lines.
				if (pl1 == null || pl2 == null)//?无法确定此条边是否来自于IPlanLine
					continue;
				if (!(pl1.SourceLine is IFloorLine) || !(pl2.SourceLine is IFloorLine)) //非法floorline，应来自层间floorLine
					continue;
				return true;
			}

			// Each floor hole is cloned before ReverseDirection so the floor's own hole is not
			// altered. Any non-empty intersection with the region returns true.
			Region2dObj floorRegn = floor.GeoRegion as Region2dObj;
			for (int i = 0; floorRegn != null && i < floorRegn.HoleCount; i++)
			{
				Polygon2dObj e1 = GeoApiPoly.ClonePolygonOrRegion(floorRegn.GetHole(i), false);
				e1.ReverseDirection();
				Poly2dInfo rslt = poly & e1.PolyInfo;
				if (rslt.PolyLineCount != 0)
					return true;
			}
			return false;
		}

		private bool HasErrorCut { get { return (Error & ResultError.ErrorCut) != 0; } }

		/// <summary>
		/// Only add-on results that are dirty are recomputed; with none dirty, nothing is touched.
		/// </summary>
		public void ReEstimateAddonProducts()
		{
			var aosD = new List<IProductAddon>();
			foreach (IProductAddon ao in Product.Addons)
			{
				IEstimateResult r = GetAddonResult(ao.Product);
				if (r != null && r.Dirty)
					aosD.Add(ao);
			}
			if (aosD.Count == 0) return;
			IList<IAssignment> ags = GetAssignments();
			EstimateAddonProducts(ags, aosD);
		}

		private void EstimateAllAddonProducts(IList<IAssignment> ags)
		{
			EstimateAddonProducts(ags, Product.Addons);
		}

		private void DistributeAssignmentUsages()
		{
			// Passing no add-ons still resets the perimeter and seam totals and sets each
			// assignment's usage share.
			var addons = new List<IProductAddon>(); //estimate assignment usage without addons
			EstimateAddonProducts(GetAssignments(), addons);
		}

		private void EstimateAddonProducts(IList<IAssignment> ags, IList<IProductAddon> addons)
		{
			// Totals and every listed add-on result are reset first, because the loop below only
			// adds to them.
			BasePerimeter = 0; SeamLength = 0; GroutVolume = 0;
			IProduct prod = Product;
			var addonResults = new List<IEstimateResult>();
			for (int i = 0; i < addons.Count; i++)
			{
				IEstimateResult er = GetAddonResult(addons[i].Product);
				er.SourceShapes = SourceShapes;
				er.SourceShapeIds = SourceShapeIds;
				er.OriginalQuantity = 0; er.Usage = 0;
				er.ClearShapeUsageAsAddon(ags);
				er.Error = ResultError.None;	//清除addon相关的error信息
				er.LastErrorShape = string.Empty;
				addonResults.Add(er);
			}

			// Usage is recomputed from the rolls before being shared out. With the cap on, the
			// limit is OriginalQuantity times one plus the cap, e.g. 100 with a cap of 0.1 gives
			// 110.
			Usage = UsedLinearLength * RollProduct.Width;
			double usageLimit = Usage;
			if (EstimateArea.Model.CapAddonByProdUsageWaste)
				usageLimit = OriginalQuantity * (1 + EstimateArea.Model.AddonByProdUsageWasteCap.Value);
			for (int i = 0; i < ags.Count; i++)
			{
				IAssignment ag = ags[i];
				int duplication = FepShape.GetDuplication(ag);
				double cutQty = ag.ShapeQuantity * duplication;
				// Each assignment's share is its duplicated quantity over OriginalQuantity. A
				// ShapeQuantity of 20 duplicated 2 times, against 100, takes 40 percent of Usage.
				double myUsage = cutQty / OriginalQuantity * Usage;
				ag.SetUsage(prod, myUsage);
				double limitedMyUsage = myUsage;
				if (EstimateArea.Model.CapAddonByProdUsageWaste)
					limitedMyUsage = cutQty / OriginalQuantity * usageLimit;
				double basePerimeter = GetBasePerimeter(ag) * duplication;
				BasePerimeter += basePerimeter;
				double seamLength = GetSeamLength(ag) * duplication;
				SeamLength += seamLength;
				for (int k = 0; k < addons.Count; k++)
				{
					IProductAddon ao = addons[k];
					double newUsage = myUsage;
					// For product-usage add-ons under the cap, the usage passed is the smaller of
					// the plain share and the capped share divided by the add-on's
					// QtyToUsageFactor.
					if (EstimateArea.Model.CapAddonByProdUsageWaste && ao.Method == AddonMethod.ProductUsage)
						newUsage = System.Math.Min(myUsage, limitedMyUsage / ao.Product.QtyToUsageFactor);
					CalculateAddon(ag, cutQty, newUsage, basePerimeter, seamLength, 0, ao, addonResults[k]);
				}
			}
			foreach (IEstimateResult aer in addonResults) aer.Dirty = false;
			// Product-usage add-on totals are then overwritten from this result's whole usage.
			Update_UsagAddon_Results();
		}

		public override void Update_UsagAddon_Results()
		{
			// Sets each product-usage add-on's usage to the parent usage (boxed or plain, per
			// model option) times QtyToUsageFactor, then caps it. Usage 120, factor 1,
			// OriginalQuantity 100 and cap 0.1 give min(120, 110) = 110.
			foreach (IProductAddon prodDtls in Product.Addons)
			{
				if (prodDtls.Method != AddonMethod.ProductUsage)
					continue;
				IEstimateResult estAddonRes = GetAddonResult(prodDtls.Product);
				if (EstimateArea.Model.AddonUsageByParentBox)
					estAddonRes.Usage = BoxedUsage * prodDtls.Product.QtyToUsageFactor;
				else
					estAddonRes.Usage = Usage * prodDtls.Product.QtyToUsageFactor;

				if (EstimateArea.Model.CapAddonByProdUsageWaste)
				{
					double limitUsage = OriginalQuantity * (1 + EstimateArea.Model.AddonByProdUsageWasteCap.Value);
					estAddonRes.Usage = System.Math.Min(estAddonRes.Usage, limitUsage);
				}
				estAddonRes.Dirty = false;
			}
		}

		public override double SeamLength
		{
			get { return _seamLength; }
			set { _seamLength = value; }
		}

		public override string SeamLengthString
		{
			get { return Measure.LengthToString(_seamLength); }
		}

		protected override double GetSeamLength(IAssignment ag)
		{
			// The seam length comes from SeamTree for the assignment's plan region.
			IPlanRegion pr = ag.AssignShape as IPlanRegion;
			double v = SeamTree.GetSeamLength(pr);
			return v;
		}

		/// <summary>
		/// 调用此函数用于置cut rolllabel/attiquelabel/optimizelabel
		/// </summary>
		public void UpdateCutLabelInfo()
		{
			// Numbers roll cuts across all rolls in order and sorts each roll cut's layout cuts by
			// position. It then writes both indices and the roll's dye lot onto every cut;
			// GetLayoutCut and GetRollCutIndex depend on this numbering.
			int cutIndex = 0;
			for (int i = 0; i < _rolls.Count; i++)
			{
				IRoll r = _rolls[i];
				for (int j = 0; j < r.RollCuts.Count; j++, cutIndex++)
				{
					IRollCut rc = r.RollCuts[j];
					rc.IndexInAllRolls = cutIndex;
					rc.SortLayoutCutsByPos();
					for (int k = 0; k < rc.LayoutCuts.Count; k++)
					{
						ILayoutCut lc = rc.LayoutCuts[k];
						lc.IndexInRollCut = k;
						ICut cut = lc.Cut;
						if (cut != null)
						{
							cut.PieceCutIndexInRollCut = k;
							cut.RollCutIndexInAllRolls = cutIndex;
							cut.DyeLot = r.Dyelot;
						}
					}
				}
			}
		}

		public override void NotifyEstimateResultChanged()
		{
			// Usage is refreshed from the current rolls before listeners are told.
			Usage = UsedLinearLength * RollProduct.Width;
			base.NotifyEstimateResultChanged();
		}

		private void ApplyAtticStock()
		{
			// Whether an empty last roll existed is taken before ClearAtticStock drops all rolls
			// without cuts, so it can be re-added at the end.
			bool emptyRoll = IsLastRollEmpty;
			ClearAtticStock();
			// Attic stock is added only with the default roll length option and a positive
			// AtticStock; otherwise the old attic is just cleared.
			if (_layoutSetting.RollLengthOption != default(RollLengthOption) || GeoMath.AreGeoLessOrEqual(_layoutSetting.AtticStock, 0))
			{
				if (emptyRoll) AppendEmptyRollInner();
				return;
			}
			double left = UsedLinearLength;
			// The attic target is the used length times AtticStock. For products sold by box,
			// minLen is double.MaxValue, so no existing roll qualifies and each new roll's whole
			// width becomes attic.
			double atticLeft = left * _layoutSetting.AtticStock;
			double minLen = RollProduct != null && RollProduct.SellByBox ? double.MaxValue : LayoutOptions.MinReuseLength;
			foreach (IRoll r in _rolls)
			{
				if (GeoMath.AreGeoLessOrEqual(atticLeft, 0)) break;
				// Free space is the roll's width beyond its lowest attic position, plus half the
				// length margin.
				double rollFree = r.Width - r.GetAtticPostion(this).Min + RollProduct.LengthMargin / 2;
				if (GeoMath.AreGeoLess(rollFree, minLen)) continue;
				// An attic piece is at least minLen and takes all the free space when the
				// remainder would be shorter than minLen. With free 10, minLen 2 and 9 left: 10 -
				// 9 = 1 < 2, so the attic is 10.
				double attic = Math.Max(atticLeft, minLen);
				if (GeoMath.AreGeoLess(rollFree - attic, minLen)) attic = rollFree;
				attic = Math.Min(attic, rollFree);
				r.AtticLength = attic;
				atticLeft -= r.AtticLength;
			}
			// Any remaining attic goes onto new default-length rolls under the same minimum rule.
			while (GeoMath.AreGeoGreater(atticLeft, 0))
			{
				IRoll r = new Roll(DefaultRollLength, RollProduct.EstimatingWidth, RollProduct.LengthMargin, RollProduct.WidthMargin);
				double attic = Math.Max(atticLeft, minLen);
				if (GeoMath.AreGeoLess(r.Width - attic, minLen)) attic = r.Width;
				attic = Math.Min(attic, r.Width);
				r.AtticLength = attic;
				atticLeft -= r.AtticLength;
				_rolls.Add(r);
			}
			if (emptyRoll) AppendEmptyRollInner();
		}

		private bool IsLastRollEmpty
		{
			get
			{
				if (_rolls.Count == 0) return false;
				IRoll roll = _rolls[_rolls.Count - 1];
				if (roll.RollCuts.Count > 0) return false;
				// The last roll counts as empty only with no roll cuts and zero attic length.
				return GeoMath.AreGeoEqual(roll.AtticLength, 0);
			}
		}

		private void ClearAtticStock()
		{
			for (int i = _rolls.Count - 1; i >= 0; i--)
			{
				IRoll r = _rolls[i];
				if (r.RollCuts.Count == 0) _rolls.RemoveAt(i);
				else r.AtticLength = 0;
			}
		}

		private void GroupCuts()
		{
			//无分组设定
			if (!FepShapeSettings.GeneralSetting.IsGroupingCuts || IsDyeLotAllocation)
			{
				// With grouping off, or under dye-lot allocation, labels are cleared only if
				// groups existed before; the count is then zeroed.
				if (_cutGroupCount != 0)
				{
					foreach (IRoll roll in _rolls)
					{
						foreach (IRollCut rc in roll.RollCuts)
						{
							List<ICut> lstCut = new List<ICut>();
							foreach (ILayoutCut lc in rc.LayoutCuts)
							{
								ICut cut = lc.Cut;
								if (cut == null) continue;
								cut.Group = string.Empty;
								cut.GroupIndex = -1;
							}
						}
					}
				}
				_cutGroupCount = 0;
				return;
			}
			//分组逻辑
			la l = new la();
			l.lstGroup = new List<CutLinkedList>();
			l.dict = new Dictionary<ICut, CutLinkedList>();
			Dictionary<IPlanRegion, object> regions = new Dictionary<IPlanRegion, object>();
			foreach (IRoll roll in _rolls)
			{
				foreach (IRollCut rc in roll.RollCuts)
				{
					List<ICut> lstCut = new List<ICut>();
					foreach (ILayoutCut lc in rc.LayoutCuts)
					{
						ICut cut = lc.Cut;
						if (cut == null) continue;
						lstCut.Add(cut);

						if (cut.PlanRegion != null && !regions.ContainsKey(cut.PlanRegion))
						{
							regions[cut.PlanRegion] = null;
							tv(cut.PlanRegion.Cuts, ref l);
						}
					}
					tv(lstCut, ref l);
				}
			}
			// Names are rewritten only when an index changed or a cut has no name; the count
			// becomes the number of groups.
			if (UpdateGroupIndex(l.lstGroup))
				ResetGroupName(l.lstGroup);
			_cutGroupCount = l.lstGroup.Count;
		}

		/// <summary>
		/// 由用户修改Layout Option后，RollCuts发生改变，此时应调用此函数reestimate
		/// </summary>
		public void NotifyLayoutChanged(bool forceUpdateAssignmentUsage = false, bool reGrouping = true)
		{
			// Reapplies attic stock and optionally regroups, then recomputes Usage. If Usage is
			// unchanged, assignment shares are redistributed only when forced. Otherwise they are
			// redistributed, and product-usage add-on results are marked dirty here and in the
			// estimate area. The model is notified once if any area result went from clean to
			// dirty.
			ApplyAtticStock();
			if (reGrouping)
				GroupCuts();
			double oldUsage = Usage;
			NotifyEstimateResultChanged();
			if (GeoMath.AreGeoEqual(oldUsage, Usage))
			{
				if (forceUpdateAssignmentUsage) //Improve.CUT-2503
					DistributeAssignmentUsages();
			}
			else
			{
				DistributeAssignmentUsages();
				IEstimateArea ea = EstimateArea;
				bool changed = false;
				foreach (IProductAddon ao in Product.Addons)
				{
					if (ao.Method != AddonMethod.ProductUsage)
						continue;
					IEstimateResult er = GetAddonResult(ao.Product);
					if (er != null)
						er.Dirty = true;
					er = ea == null ? null : ea.GetEstimateResult(ao.Product, false, false);
					if (er != null && !er.Dirty)
					{
						er.Dirty = true;		//令addon强制reset一次，FEP27192
						changed = true; 
					}
				}
				if (changed) ea.Model.NotifyEstimationDirtyChanged();
			}
		}

		/// <summary>
		/// Appends ln2 to ln1 and points every ln2 cut at ln1. A list that was already a group
		/// (newLinkedList false) is removed from lstGroup; fresh single-cut lists were never added
		/// to it. Walking from ln2.Head visits only ln2's nodes, because ln2's tail is now ln1's
		/// tail.
		/// </summary>
		private static void tq(CutLinkedList ln1, CutLinkedList ln2, bool newLinkedList, ref la a)
		{
			if (ln1 == ln2 || ln2 == null) return;
			ln1.Merge(ln2);
			if (!newLinkedList) a.lstGroup.Remove(ln2);
			for (CutLinkedListNode node = ln2.Head; node != null; node = node.Next)
			{
				a.dict[node.Cut] = ln1;
			}
		}

		/// <summary>
		/// Unites every cut in the sequence into one group. It first looks for a cut already in a
		/// group and uses that group; if none exists, it starts a new group from the first cut.
		/// Every other cut is then merged in. For A, B and C with B in G and C in H, A is appended
		/// to G, H is merged into G and removed, and G remains. An empty sequence does nothing, and
		/// repeated cuts are no-ops.
		/// </summary>
		private static void tv(IEnumerable<ICut> cuts, ref la a)
		{
			CutLinkedList cl = null;
			ICut cut1 = null;
			foreach (ICut cut in cuts)
			{
				if (cut1 == null) cut1 = cut;	//FEP_12793
				a.dict.TryGetValue(cut, out cl);
				if (cl != null)
				{
					cut1 = cut;
					break;
				}
			}
			if (cut1 == null) return;
			if (cl == null)
			{
				cl = new CutLinkedList(cut1);
				a.dict[cut1] = cl;
				a.lstGroup.Add(cl);
			}
			foreach (ICut cut in cuts)
			{
				if (cut == cut1) continue;
				CutLinkedList cl1;
				a.dict.TryGetValue(cut, out cl1);
				if (cl1 != null) tq(cl, cl1, false, ref a);
				else tq(cl, new CutLinkedList(cut), true, ref a);
			}
		}

		/// <summary>
		/// 根据分组情况更新分组索引
		/// </summary>
		private static bool UpdateGroupIndex(List<CutLinkedList> lstGroup)
		{
			bool changed = false;
			for (int i = 0; i < lstGroup.Count; i++)
			{
				for (CutLinkedListNode node = lstGroup[i].Head; node != null; node = node.Next)
				{
					// This works out to changed || index differs || name empty, so once true it
					// stays true while indices keep being written.
					changed = !(!changed &&
						node.Cut.GroupIndex == i) ||
						string.IsNullOrEmpty(node.Cut.Group);
					node.Cut.GroupIndex = i;
				}
			}
			return changed;
		}

		/// <summary>
		/// 切割件分组， 全部重置为字母0-25，如果分组大于26，后面就是AA，AB，AC...这样下去
		/// </summary>
		private static void ResetGroupName(List<CutLinkedList> lstGroup)
		{
			for (int i = 0; i < lstGroup.Count; i++)
			{
				// Every cut in group i gets the name CutLabeling.IndexToAlphabets returns for i.
				string groupName = CutLabeling.IndexToAlphabets(i);
				for (CutLinkedListNode node = lstGroup[i].Head; node != null; node = node.Next)
				{
					node.Cut.Group = groupName;
				}
			}
		}

		private double GetRollWidthExpandMargin(ICut cut, Rect2d rcRotated)
		{
			// Half the cut width margin always applies. For patterned products and any cut other
			// than the first, pattern extra is added: under Both, half the growth needed to round
			// the rotated height up to whole horizontal repeats; otherwise half the pattern match
			// width. Height 50 with repeat 24 rounds to 72, adding 11.
			double margin = 0;
			if (RollProduct.HasPattern)
			{
				if (!cut.IsFirstCut)
				{
					if (_layoutSetting.PatternMatchRoundup == RollPatternRoundUp.Both)
					{
						double width = Gartatec.GeometryLib.GeoMath.RoundUpInt(rcRotated.Height / RollProduct.HoriRepeat, 3) * RollProduct.HoriRepeat;
						margin += Math.Max(0, (width - rcRotated.Height) / 2);
					}
					else
					{
						margin += _layoutSetting.PatternMatchWidth.Value / 2;
					}
				}
			}
			margin += _layoutSetting.CutWidthMargin / 2;
			return margin;
		}

		private double GetRollLengthExpandMargin(ICut cut, Rect2d rcRotated)
		{
			// Works like the width margin along the rotated width with vertical repeats, and
			// repeat rounding also applies under LengthOnly.
			double margin = 0;
			if (RollProduct.HasPattern)
			{
				if (!cut.IsFirstCut)
				{
					if (_layoutSetting.PatternMatchRoundup == RollPatternRoundUp.Both ||
						_layoutSetting.PatternMatchRoundup == RollPatternRoundUp.LengthOnly)
					{
						double length = Gartatec.GeometryLib.GeoMath.RoundUpInt(rcRotated.Width / RollProduct.VertRepeat, 3) * RollProduct.VertRepeat;
						margin += Math.Max(0, (length - rcRotated.Width) / 2);
					}
					else
					{
						margin += _layoutSetting.PatternMatchLength.Value / 2;
					}
				}
			}
			margin += _layoutSetting.CutLengthMargin / 2;
			return margin;
		}

		public ILayoutCut GenerateLayoutCut(ICut cut)
		{
			IPlanRegion pr = cut.PlanRegion;
			//cut is already copyed from the PlanRegion;
			Polygon2dObj poly = GeoApiPoly.ClonePolygonOrRegion(((IAreaShape)cut).GeoRegion, false);
			//Revert rotation direction
			poly.Rotate(-pr.LayoutDirection);
			poly.Rotate(cut.Rotation);
			Rect2d rcRotated = poly.BoundingRect;

			double wMargin = GetRollWidthExpandMargin(cut, rcRotated);
			double lMargin = GetRollLengthExpandMargin(cut, rcRotated);
			// The skeleton offset uses the larger margin; the result is then bounded by a
			// rectangle inflated by each margin separately.
			double max = Math.Max(wMargin, lMargin);
			Polygon2dObj polyOffsetResult = poly;
			bool err = cut.Failed;
			if (Shape.AreGreater(max, 0))
			{
				Skeleton skeleton = new Skeleton(poly, false, 45);
				skeleton.Process(max);
				var offsets = new List<Polygon2dObj>();
				skeleton.GetOffset(offsets);
				// Only a single offset polygon is accepted; otherwise the unexpanded polygon is
				// kept, the cut is marked failed, and the shape is logged when debugging.
				if (offsets.Count == 1) polyOffsetResult = offsets[0];
				else
				{
					err = true; //EstRoll扩边不佳，切入里面
					LogFepModel.LogWarn("Abnormal layout cut margin offset.");
					if (LogFepModel.IsDebugEnabled)
					{
						IXmlFormatter xf = XmlableFactory.CreateXmlFormatter();
						XmlDocument xd = new XmlDocument();
						xd.AppendChild(xd.CreateElement("debugInfo"));
						IXmlContext ctx = XmlableFactory.CreateXmlContext(xf, xd);
						XmlGeoToolkit.ToChildElementPolyOrRgn(xd.DocumentElement, ctx, "poly", polyOffsetResult);
						XmlToolkit.SetAttribute(xd.DocumentElement, "margin", max);
						LogFepModel.LogInfo(xd.OuterXml);
					}
				}
			}

			// Arcs are replaced by an inscribed polygon using a 3-degree step.
			if (polyOffsetResult.HasArcLines(false))
				polyOffsetResult = polyOffsetResult.GetInscribedPolygon(false, 3.0 / 180 * System.Math.PI);

			Rect2d rcMax = rcRotated;
			rcMax.Inflate(lMargin, wMargin);
			// The limit is shrunk equally on both sides to the roll height, e.g. height 14 against
			// 12 shrinks it by 1 on each side.
			if (rcMax.Height > RollHeight)
				rcMax.Inflate(0, (RollHeight - rcMax.Height) / 2);

			Rect2d rcPolyOffset = polyOffsetResult.BoundingRect;

			if (rcPolyOffset.Height > rcMax.Height || rcPolyOffset.Width > rcMax.Width)
			{
				Polygon2d rcMaxPoly = new Polygon2d(rcMax);

				List<Polygon2dObj> unites = new List<Polygon2dObj>();
				List<Polygon2dObj> subtracts = new List<Polygon2dObj>();
				GeoApiPoly.GetBoolean(polyOffsetResult.PolyInfo, rcMaxPoly.PolyInfo, unites, subtracts, true, true, false, false, true);

				// When the boolean leaves only subtract pieces, the largest one by area is kept.
				// Otherwise a small cut falls back to its unexpanded outline and a larger one is
				// marked failed.
				if (unites.Count == 0 && subtracts.Count > 0)
				{
					GeoApiPoly.SortbyAreaAbsDesc(subtracts);
					polyOffsetResult = subtracts[0];
				}
				else
				{
					if (Math.Abs(poly.SignedArea) < 645.16)
						polyOffsetResult = poly;
					else
						err = true;

					LogFepModel.LogWarn("Abnormal layout cut clip.");
					if (LogFepModel.IsDebugEnabled)
					{
						IXmlFormatter xf = XmlableFactory.CreateXmlFormatter();
						XmlDocument xd = new XmlDocument();
						xd.AppendChild(xd.CreateElement("debugInfo"));
						IXmlContext ctx = XmlableFactory.CreateXmlContext(xf, xd);
						XmlGeoToolkit.ToChildElementPolyOrRgn(xd.DocumentElement, ctx, "poly", polyOffsetResult);
						XmlGeoToolkit.SetAttribute(xd.DocumentElement, "rcLimit", rcMax);
						LogFepModel.LogInfo(xd.OuterXml);

					}
				}
			}

			Rect2d rcResult = polyOffsetResult.BoundingRect;
			// loc records how far the expanded shape's corner sits from the unexpanded one; the
			// geometry itself is then moved so its bounding box starts at the origin.
			Vector2d loc = rcResult.BottomLeft - rcRotated.BottomLeft;
			LayoutCut lc = null;
			if (polyOffsetResult.PolyType == PolyType.Solid)
				lc = new LayoutCut(polyOffsetResult, cut, loc);
			else
				lc = new LayoutCut(polyOffsetResult as Region2dObj, cut, loc);
			lc.Failed = err;
			Vector2d v = (Vector2d)lc.GeoInfo.BoundingRect.BottomLeft;
			lc.GeoInfo.Offset(-v);
			return lc;
		}

		protected void ShiftLayoutDirection(IList<IAssignment> ags)
		{
			// Auto must already be resolved into Horizontal or Vertical by the trial runs; any
			// other value throws.
			if (EstDirection == RollEstDirection.None) return;
			if (EstDirection != RollEstDirection.Horizontal &&
				EstDirection != RollEstDirection.Vertical)
				throw new InvalidOperationException();
			_tryProgressiveLayout = false;
			Angle angle = EstDirection == RollEstDirection.Horizontal ? Angle.Right : Angle.Down;
			double direction = angle.Radian;
			foreach (IAssignment ag in ags)
			{
				IPlanRegion pr = ag.AssignShape as IPlanRegion;
				EstimateDirPriority estDirPriority = FepShapeSettings.GeneralSetting.EstDirPriority;
				// A region keeps its direction when the priority setting does not allow overriding
				// its manual seam or manual direction choice. Regions already within angle
				// tolerance are left alone; the rest get the new direction, both auto flags, and
				// their cuts rebuilt.
				if (!pr.AutoOptimizeSeam && (int)estDirPriority < (int)EstimateDirPriority.HigherPriorityBuildingSeam ||
					!pr.AutoLayoutDir && (int)estDirPriority < (int)EstimateDirPriority.PreferSeamOptimization) continue;
				Angle raw = pr.LayoutDirection;
				if (Math.Abs(direction - raw.Radian) <= GeoMath.GEO_RADIAN_TOLERANCE)
					continue;
				pr.LayoutDirection = angle;
				pr.AutoLayoutDir = true;
				pr.AutoOptimizeSeam = true;
				pr.ResetCutAndUpdate(null, false);
			}
		}

		protected List<ShapeLayoutCuts> PrepareLayoutCutsAndOrignialQty(IList<IAssignment> ags)
		{
			List<ShapeLayoutCuts> lcs = new List<ShapeLayoutCuts>();
			// OriginalQuantity is summed only when it is currently zero, as after EstimateInner
			// resets it.
			bool calculateOriginalQty = Shape.AreEqual(OriginalQuantity, 0);
			// Dye-lot allocation forces room-level roll cuts. A stagger region is always its own
			// parent; other shapes use their layer or their top-level shape, or for by-floor (also
			// the default) null, so all non-stagger assignments share a group.
			RollEstRollCutOption rollCutOption = IsDyeLotAllocation ? RollEstRollCutOption.RollCutByRoom : _layoutSetting.RollCutOption;
			switch (rollCutOption)
			{
				case RollEstRollCutOption.RollCutByLayer:
					{
						PrepareLayoutCuts(ags, lcs, calculateOriginalQty,
							delegate(IPlanShape p)
							{
								IPlanRegion pr = IsStaggerPlanRegion(p);//考虑串联的行间除去
								return pr == null ? Shape.GetParentShape(p, ShapeType.Layer) : pr;
							}
						);
					}
					break;
				case RollEstRollCutOption.RollCutByRoom:
					{
						PrepareLayoutCuts(ags, lcs, calculateOriginalQty,
							delegate(IPlanShape p)
							{
								IPlanRegion pr = IsStaggerPlanRegion(p);
								return pr == null ? p.GetParentShape<ITopLevelShape>() : pr;
							}
						);
					}
					break;
				default:
				case RollEstRollCutOption.RollCutByFloor:
					{
						PrepareLayoutCuts(ags, lcs, calculateOriginalQty,
							// Stagger Cute should in separate RollCut
							delegate(IPlanShape p)
							{
								return IsStaggerPlanRegion(p);
							}
						);
					}
					break;
			}
			return lcs;
		}

		private static IPlanRegion IsStaggerPlanRegion(IPlanShape ps)
		{
			IPlanRegion pr = ps as IPlanRegion;
			if (pr == null || !pr.IsStaggerCut) return null;
			return pr;
		}

		/// <summary>
		/// 需要按照turns进行布缝，那么在按照该单件的qty复制cuts
		/// 对于staggered cut，行间cuts完全一样,ShapeLayoutCuts's Parent:Master Plan or Layer
		/// </summary>
		private void PrepareLayoutCuts(IList<IAssignment> ags, List<ShapeLayoutCuts> lcs,
			bool updateOriginalQty, AssignmentShapeGetParent funGetParent)
		{
			ShapeLayoutCuts last = null;
			for (int i = 0; i < ags.Count; i++)
			{
				IAssignment ag = ags[i];
				IShape parent = funGetParent(ag.AssignShape);
				// A group closes when the parent changes and it already holds cuts, so
				// non-adjacent assignments with the same parent end up in separate groups.
				if (last != null && last.Parent != parent && last.LayoutCuts.Count > 0)
				{
					lcs.Add(last);
					last = null;
				}
				if (last == null)
					last = new ShapeLayoutCuts(parent);
				IPlanRegion pr = ag.AssignShape as IPlanRegion;
				foreach (ICut cut in pr.Cuts) cut.Group = string.Empty;
				if (updateOriginalQty)
					OriginalQuantity += FepShape.GetDuplication(ag) * (pr as IAreaShape).GeoRegion.SignedArea;
				int times = last.GetCutTimes(ag);
				for (int k = 0; k < times; k++)
				{
					foreach (ICut c in pr.Cuts)
					{
						ILayoutCut lc = GenerateLayoutCut(c);
						// A single copy gets index -1; repeated copies are numbered from 0.
						lc.DuplicationIndex = times == 1 ? -1 : k;
						last.LayoutCuts.Add(lc);
					}
				}
			}
			if (last != null && last.LayoutCuts.Count > 0)
				lcs.Add(last);
		}

		protected void RemoveAutoSeams(IList<IAssignment> ags)
		{
			foreach (IAssignment ag in ags)
			{
				IPlanRegion pr = ag.AssignShape as IPlanRegion;
				pr.RemoveAutoSeams(false);
			}
		}

		protected void EstimateLayoutCuts(List<ShapeLayoutCuts> lcs, bool commandEnabled, EstimatingEventArgs args)
		{
			LayoutSetting saveRatelSet = new LayoutSetting(_layoutSetting);
			// With progressive layout, index 0 holds the already-laid-out cuts and is skipped. On
			// failure, the data is rebuilt if RemoveExistingCuts altered it, and every entry is
			// laid out.
			List<RollsData> lstRollsData = PrepareRollsDataLst(lcs, commandEnabled);

			bool rollsDataModified;
			bool ok = TryProgressiveLayout(lstRollsData, out rollsDataModified);

			int beginIndex = 1;
			if (!ok)
			{
				if (rollsDataModified) lstRollsData = PrepareRollsDataLst(lcs, commandEnabled);
				beginIndex = 0;
			}

			for (int i = beginIndex; i < lstRollsData.Count; i++)
			{
				lstRollsData[i].EstimateLayoutCuts(args);
				if (args.IsCanceled) return;
			}
			_rolls.Clear();
			_layoutSetting.CopyFrom(saveRatelSet);//FEP-10884 If estimation is interrupted, we must reset RollsData.CompactRolls method result!
			// All groups are compacted into one roll set; a null result leaves no rolls.
			RollsData rollsData = RollsData.CompactRolls(lstRollsData, LayoutOptions, RollProduct);
			if (rollsData != null) _rolls.AddRange(rollsData.Rolls);
		}

		private bool TryProgressiveLayout(List<RollsData> lstRollsData, out bool dataModifed)
		{
			dataModifed = false;
			// Progressive layout needs one group, no duplication and no stagger cut.
			if (!_tryProgressiveLayout || lstRollsData.Count != 1 || lstRollsData[0].Duplication != 1 || lstRollsData[0].IsStaggerCut)
			{
				return false;
			}
			var layoutedLayoutCuts = new Dictionary<ICut, int>();
			foreach (IRoll r in _rolls)
			{
				foreach (ILayoutCut layout_cut in r.LayoutCuts)
				{
					// Only cuts still in the model and belonging to a region surfaced with this
					// product are kept; a cut seen twice aborts progressive layout.
					if (layout_cut.Cut.Model == null)
						continue; //删除control_point后造成carpet切片和layout并不吻合

					IPlanRegion plan_region = layout_cut.Cut.PlanRegion;
					if (plan_region == null || plan_region.SurfaceProduct != Product)
						continue;

						int count;
						layoutedLayoutCuts.TryGetValue(layout_cut.Cut, out count);
						if (count >= 1) return false;
						layoutedLayoutCuts[layout_cut.Cut] = 1;
				}
			}
			var movedRollsData = RollsData.FromExistingCuts(this, _rolls, layoutedLayoutCuts);
			if (movedRollsData.LayoutCutsCount == 0)
				return false;
			RollsData leftRollsData = lstRollsData[0];
			// The reported flag tells the caller whether the fresh data must be rebuilt. The
			// attempt fails when nothing existed to reuse or nothing new remains to lay.
			dataModifed = leftRollsData.RemoveExistingCuts(layoutedLayoutCuts);
			if (leftRollsData.LayoutCutsCount == 0)
				return false;
			lstRollsData.Insert(0, movedRollsData);
			return true;
		}

		private List<RollsData> PrepareRollsDataLst(List<ShapeLayoutCuts> lcs, bool commandEnabled)
		{
			List<RollsData> lld = new List<RollsData>();
			for (int i = 0; i < lcs.Count; i++)
			{
				ShapeLayoutCuts slc = lcs[i];
				RollsData rd = new RollsData(slc.Parent, this, commandEnabled, slc.LayoutCuts);
				rd.Duplication = slc.Duplication;
				rd.IsStaggerCut = slc.IsStaggerCut;
				lld.Add(rd);
			}

			//stagger cut的RollData移到前面
			lld.Sort(new Gartatec.Revertible.StableComparer<RollsData>(lld,
				delegate(RollsData l, RollsData r)
				{
		   			if(l.IsStaggerCut == r.IsStaggerCut)
						return 0;
					else
		   				return l.IsStaggerCut ? -1 : 1;
	    	}));

			return lld;
		}

		#region IXmlable Members

		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);
			XmlToolkit.FromChildElement(xmlEle, cnt, "rolls", _rolls);
			// Reads back the same attribute and child names that ToXml writes, including the
			// direction stored as an integer.
			_estDirection = (RollEstDirection)XmlToolkit.GetInt32Attribute(xmlEle, "estDir", 0);
			_layoutSetting.CopyFrom(XmlToolkit.FromChildElement(xmlEle, cnt, "layoutSetting") as LayoutSetting);
			_autoSelDir = XmlToolkit.GetBoolAttribute(xmlEle, "autoSelDir", false);
            _cutGroupCount = XmlToolkit.GetInt32Attribute(xmlEle, "cutGroupCount", 0);
            _seamLength = XmlToolkit.GetDoubleAttribute(xmlEle, "seamLength", 0);
		}

		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);
			XmlToolkit.ToChildElement(xmlEle, cnt, "rolls", _rolls);
			XmlToolkit.SetAttribute(xmlEle, "estDir", (int)_estDirection);
			XmlToolkit.ToChildElement(xmlEle, cnt, "layoutSetting", _layoutSetting);
			XmlToolkit.SetAttribute(xmlEle, "autoSelDir", _autoSelDir);
            XmlToolkit.SetAttribute(xmlEle, "cutGroupCount", _cutGroupCount);
            XmlToolkit.SetAttribute(xmlEle, "seamLength", _seamLength);
		}

		#endregion
	}
}
