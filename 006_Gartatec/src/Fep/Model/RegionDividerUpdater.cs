/*
 * Splits deck polygons into regions owned by divider shapes and rebuilds each divider's boundary
 * as frame lines. Update walks the dividers in order. For each affected, valid one it derives
 * split-line runs from the divider's active frame lines and cuts the first deck those runs divide.
 * It then turns the cut piece into a target region and, if that region keeps an active line, hands
 * it to UpdateDivider and replaces the cut deck with its remainder. The leftover decks are split
 * at self-intersections and passed to ProcessRemainedRegions, and the kept dividers go to
 * UpdateDividers.
 */
using System.Collections.Generic;
using System.Linq;

using Gartatec.Fep.Model;
using Geo = Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
	public abstract class RegionDividerUpdater
	{
		/// <summary>
		/// Deck polygons not yet taken by any divider: reset from Decks at the start of each
		/// Update, grown with the remainder pieces of each cut, and left for ProcessRemainedRegions
		/// at the end.
		/// </summary>
		protected List<Geo.Polygon2dObj> _remainedRgns = new List<Geo.Polygon2dObj>();

		public RegionDividerUpdater()
		{
		}

		#region Abstract Members

		protected abstract IList<Geo.Polygon2dObj> Decks { get; }
		protected abstract IList<IShape> Dividers { get; }
		/// <summary>
		/// Receives the final list built by Update: unaffected dividers plus each divider that got
		/// a new region, minus any earlier divider dropped by ProcessPrevSelfDivider.
		/// </summary>
		protected abstract void UpdateDividers(List<IShape> newDivs);

		protected abstract bool IsAffectedDivider(IShape divider);

		protected abstract bool IsValidDivider(IShape divider);
		protected abstract Geo.Polygon2dObj GetDividerRegion(IShape divider);

		protected abstract bool IsNewRegionValid(Geo.Polygon2dObj retPoly, IShape divider);

		protected abstract IFrameLine CreateFrameLine(Geo.Line2dAbs ln);
		protected abstract IFrameLine CreateFrameArc(Geo.Arc2dAbs arc);

		protected abstract bool IsSourceLineFromDivider(IFrameLine srcLine, IShape divider);

		protected abstract void ActiveFrameLine(IShape divider, IFrameLine fl, bool active, object sourceLine);
		protected abstract void CopyDataFromSourceLine(IFrameLine newFl, IFrameLine srcLine);

		/// <summary>
		/// Every call in this class passes isSplitted as false.
		/// </summary>
		protected abstract void UpdateDivider(IShape divider, Geo.Region2d targetRgn, bool isSplitted);
		/// <summary>
		/// Called once per Update, after the leftover decks have been split at self-intersections,
		/// with the same list that later goes to UpdateDividers.
		/// </summary>
		protected abstract void ProcessRemainedRegions(List<IShape> newDivs);
		#endregion

		#region virtual methods

		/// <summary>
		/// Decides whether a piece of the new region that did not come from the divider starts
		/// active; the base answer false leaves such pieces inactive, so only the divider's own
		/// lines count in IsNewRegionActiveDivider.
		/// </summary>
		protected virtual bool IsNewLineActived(IFrameLine srcLine, IShape divider)
		{
			return false;
		}

		/// <summary>
		/// The split lines are computed once against the combined info of all decks, then tried on
		/// each deck in list order; the first deck that can be divided is returned, with lhs as the
		/// cut piece and rhs as the remainder info. Returns false with null outputs on empty input
		/// or when the divider yields no split lines.
		/// </summary>
		protected virtual bool GetNewRegion(List<Geo.Polygon2dObj> decks, IShape divider,
				out Geo.Polygon2dObj deck, out Geo.Polygon2dObj lhs, out Geo.Poly2dInfo rhs)
		{
			deck = null;
			lhs = null;
			rhs = null;

			if (decks == null || decks.Count == 0 || divider == null)
				return false;
			List<IList<Geo.Line2dObj>> splitLines = new List<IList<Geo.Line2dObj>>();
			Geo.Poly2dInfo di = Geo.Poly2dInfo.GetPolyInfo(decks);
			GetDividerSplitLines(di, GetDividerRegion(divider), splitLines);
			if (splitLines.Count == 0)
				return false;
			
			for (int i = 0; i < decks.Count; i++)
			{
				if (GetNewRegion(decks[i], divider, splitLines, out lhs, out rhs))
				{
					deck = decks[i];
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 파티션 바운더리내의 Divider의 선 간의 분할선을 생성한다.
		/// </summary>
		protected void GetDividerSplitLines(Geo.Poly2dInfo deckInfo, Geo.Polygon2dObj divRgn, IList<IList<Geo.Line2dObj>> splitLines)
		{
            // Both methods append runs of active lines; the result with more segments wins and a
            // tie goes to the clipped runs. E.g. clip count 3 against no-clip count 5 takes the
            // unclipped runs.
            List<IList<Geo.Line2dObj>> clipLines = new List<IList<Geo.Line2dObj>>();
			List<IList<Geo.Line2dObj>> noclipLines = new List<IList<Geo.Line2dObj>>();

			int clipcnt = GetDividerSplitLinesClip(deckInfo, divRgn, clipLines, false);
			int noclipcnt = GetDividerSplitLinesNoClip(divRgn, noclipLines);

			List<IList<Geo.Line2dObj>> retLines = null;
			if (clipcnt < noclipcnt) retLines = noclipLines;
			else retLines = clipLines;
			foreach (IList<Geo.Line2dObj> line in retLines) splitLines.Add(line);
		}

		protected int GetDividerSplitLinesClip(Geo.Poly2dInfo deckInfo, Geo.Polygon2dObj divRgn, IList<IList<Geo.Line2dObj>> splitLines, bool hole)
		{
			int ret = 0;
			using (Geo.ObjDataStore store1 = Geo.ObjDataStore.StoreAndClearListData(deckInfo.PolyLines, false))
			using (Geo.ObjDataStore store2 = Geo.ObjDataStore.StoreAndClearListData(divRgn.Lines, true))
			{
				Geo.Polygon2dObj divPoly = new Geo.Polygon2d(divRgn, true);
				// Hole rings are reversed before the boolean operation, and the runs found on them
				// are reversed again before being added.
				if (hole) divPoly.ReverseDirection();
				List<Geo.Polygon2dObj> decks = new List<Geo.Polygon2dObj>();
				List<Geo.Polygon2dObj> dividers = new List<Geo.Polygon2dObj>();
				Geo.GeoApiPoly.GetBoolean(deckInfo, divPoly.PolyInfo, dividers, decks, true, true, true, false, true);
				foreach (Geo.Polygon2dObj poly in decks)
				{
					/// find inactive line start index
					int idx = -1;
					// Starting the walk at the first line whose Data is not an active frame line
					// keeps a run that wraps past the end of the list in one piece. E.g. A active,
					// B inactive, C and D active: idx is 1, the walk visits B, C, D, A and yields
					// one run [C, D, A] of 3 segments. If every line is active, idx falls back to
					// 0 and the whole ring becomes one run.
					for (int i = 0; i < poly.Lines.Count; i++)
					{
						IFrameLine fl = poly.Lines[i].Data as IFrameLine;
						if (fl == null || !fl.IsActive)
						{
							idx = i;
							break;
						}
					}
					if (idx == -1) idx = 0;

					List<Geo.Line2dObj> splitLine = null;
					for (int i = 0; i < poly.Lines.Count; i++)
					{						
						int srcIdx = (i + idx) % poly.Lines.Count;
						Geo.Line2dObj line = poly.Lines[srcIdx];
						IFrameLine fl = poly.Lines[srcIdx].Data as IFrameLine;
						if (fl == null || !fl.IsActive)
						{
							// An inactive or data-less line closes the current run of active
							// lines.
							if (splitLine != null && splitLine.Count > 0)
							{
								if (hole) Geo.GeoApiLineSet.ReverseDirection(splitLine);
								splitLines.Add(splitLine);
								ret += splitLine.Count;
							}
							splitLine = null;
						}
						else
						{
							if (splitLine == null) splitLine = new List<Geo.Line2dObj>();
							splitLine.Add(line);
						}
					}
					/// add last split line if any
					if (splitLine != null && splitLine.Count > 0)
					{
						if (hole) Geo.GeoApiLineSet.ReverseDirection(splitLine);
						splitLines.Add(splitLine);
						ret += splitLine.Count;
					}
				}
			}

			/// process hole
			if (divRgn.PolyType == Geo.PolyType.Holed)
			{
				// Each hole is clipped against the same deck info with hole set to true.
				Geo.Region2dObj rgn = divRgn as Geo.Region2dObj;
				for (int i = 0; i < rgn.HoleCount; i++)
				{
					Geo.Polygon2dObj holePoly = rgn.GetHole(i);
					// Holes add their runs to splitLines, and their segments to the count returned
					// here.
					ret += GetDividerSplitLinesClip(deckInfo, holePoly, splitLines, true);
				}
			}
			return ret;
		}

		/// <summary>
		/// Unlike the clipped version, this reads the divider region's lines themselves as
		/// IFrameLine rather than their Data, expects every line to be one, and ignores deck
		/// boundaries.
		/// </summary>
		protected int GetDividerSplitLinesNoClip(Geo.Polygon2dObj divRgn, IList<IList<Geo.Line2dObj>> splitLines)
		{
			if (divRgn == null || divRgn.Lines.Count == 0 || splitLines == null) return 0;

			int ret = 0;
			/// find first active line start index
			int idx = -1;
			IList<Geo.Line2dObj> lines = divRgn.Lines;
			IFrameLine prev = lines[lines.Count - 1] as IFrameLine;
			for (int i = 0; i < lines.Count; i++)
			{
				IFrameLine cur = lines[i] as IFrameLine;
				if (cur.IsActive & !prev.IsActive)
				{
					idx = i;
					break;
				}
				prev = cur;
			}

			// No run start means the ring is uniform: after the loop prev is the last line, so
			// all-active yields the whole ring as one split line and all-inactive yields nothing.
			if (idx < 0)
			{
				if (prev.IsActive)
				{
					List<Geo.Line2dObj> newLines = new List<Geo.Line2dObj>(lines);
					AddSplitLines(splitLines, newLines, ref ret);
				}
			}
			else
			{
				List<Geo.Line2dObj> newLines = null;
				int start = idx;
				do 
				{
					Geo.Line2dObj line = lines[start];
					IFrameLine fl = line as IFrameLine;
					if (!fl.IsActive)
					{
						if (newLines != null)
						{
							AddSplitLines(splitLines, newLines, ref ret);
							newLines = null;
						}
					}
					else
					{
						if (newLines == null) newLines = new List<Geo.Line2dObj>();
						newLines.Add(line);
					}
					start++;
					if (start == lines.Count) start = 0;
				}
				while (start != idx);

				if (newLines != null) AddSplitLines(splitLines, newLines, ref ret);
			}

			// Holes are handled the same way, appending to the same list and adding to the count.
			if (divRgn.PolyType == Geo.PolyType.Holed)
			{
				Geo.Region2dObj rgn = divRgn as Geo.Region2dObj;
				for (int i = 0; i < rgn.HoleCount; i++)
				{
					Geo.Polygon2dObj hole = rgn.GetHole(i);
					ret += GetDividerSplitLinesNoClip(hole, splitLines);
				}
			}
			return ret;
		}

		/// <summary>
		/// Zero-length lines within GEO_LEN_TOLERANCE are dropped first; a run left empty is
		/// skipped, and the count grows only by the segments that remain.
		/// </summary>
		private void AddSplitLines(IList<IList<Geo.Line2dObj>> splitLines, List<Geo.Line2dObj> newLines, ref int cnt)
		{
			if (newLines == null || newLines.Count == 0) return;
			Geo.GeoApiLineSet.Remove0Lines(newLines, Geo.GeoMath.GEO_LEN_TOLERANCE);
			if (newLines.Count == 0) return;

			splitLines.Add(newLines);
			cnt += newLines.Count;
		}

		/// <summary>
		/// Asks GetDivideRegion to divide deck by all split-line runs together, giving the cut
		/// piece as lhs and the rest as rhs.
		/// </summary>
		protected virtual bool GetNewRegion(Geo.Polygon2dObj deck, IShape divider, List<IList<Geo.Line2dObj>> splitLines, out Geo.Polygon2dObj lhs, out Geo.Poly2dInfo rhs)
		{
			return Geo.GeoApiPoly.GetDivideRegion(deck, splitLines, true, out lhs, out rhs, false);
		}

		/// <summary>
		/// A solid polygon is wrapped in a Region2d so the frame-and-holes path handles both kinds.
		/// A fresh dictionary per call lets each divider source line be reused only once within
		/// this region.
		/// </summary>
		protected virtual Geo.Region2d GetTargetRegion(IShape divider, Geo.Polygon2dObj retPoly)
		{
			Geo.Region2dObj retRgn = null;
			if (retPoly.PolyType == Geo.PolyType.Solid)
				retRgn = Geo.Region2d.CreateDirect((retPoly as Geo.Polygon2d));
			else
				retRgn = (retPoly as Geo.Region2dObj);

			Dictionary<Geo.Line2dObj, object> updatedSrcLines = new Dictionary<Geo.Line2dObj, object>();
			Geo.Region2d tgtRgn = GetTargetRegion(divider, retRgn, updatedSrcLines);
			return tgtRgn;
		}

		/// <summary>
		/// The frame and every hole share updatedSrcLines, so a source line already reused on the
		/// frame is copied, not reused, on a hole. Any null line list makes the whole result null.
		/// </summary>
		protected virtual Geo.Region2d GetTargetRegion(IShape divider, Geo.Region2dObj retRgn, Dictionary<Geo.Line2dObj, object> updatedSrcLines)
		{
			Geo.Polygon2d targetRegion = new Geo.Polygon2d();

			List<IFrameLine> newLines = GetTargetLines(divider, retRgn.Frame.Lines, updatedSrcLines);
			if (newLines == null) return null;

			Geo.ListConverter<Geo.Line2dObj, IFrameLine> lc = new Geo.ListConverter<Geo.Line2dObj, IFrameLine>(newLines, false);
			targetRegion.CreateDirect(lc);
			Geo.Region2d newTargetRegion = Geo.Region2d.CreateDirect(targetRegion);

			for (int i = 0; i < retRgn.HoleCount; i++)
			{
				newLines = GetTargetLines(divider, retRgn.GetHole(i).Lines, updatedSrcLines);
				if (newLines == null) return null;

				lc = new Geo.ListConverter<Geo.Line2dObj, IFrameLine>(newLines, false);
				Geo.Polygon2d hole = new Geo.Polygon2d();
				hole.CreateDirect(lc);
				newTargetRegion.AddHole(hole, false);
			}

			return newTargetRegion;
		}

		/// <summary>
		/// Follows Line2dObj references held in Data until it reaches a line whose Data is an
		/// IFrameLine or is not a line, and returns that IFrameLine or null. The loop stops early
		/// if the chain comes back to the starting line.
		/// </summary>
		private IFrameLine GetSourceFrameLine(Geo.Line2dObj ln)
		{
			if (ln == null) return null;
			Geo.Line2dObj orgLine = ln;
			while (ln.Data is Geo.Line2dObj && !(ln.Data is IFrameLine))
			{
				ln = (ln.Data as Geo.Line2dObj);
				if (ln == orgLine)
				{
					break;
				}
			}
			return ln.Data as IFrameLine;
		}

		/// <summary>
		/// The base gives null, so pieces not from the divider get CopyDataFromSourceLine with a
		/// null source unless a subclass overrides this.
		/// </summary>
		protected virtual IFrameLine GetDividerCollidedFrameLine(IShape divider, Geo.Line2dObj ln)
		{
			return null;
		}

		/// <summary>
		/// Builds one frame line per input line. The first piece traced back to a divider source
		/// line reuses that frame line, and later pieces of the same source get new copies. E.g.
		/// source S cut into P1 and P2: S is moved to P1's endpoints and returned, and P2 becomes a
		/// new line carrying S's data.
		/// </summary>
		protected virtual List<IFrameLine> GetTargetLines(IShape divider, IList<Geo.Line2dObj> lines, Dictionary<Geo.Line2dObj, object> updatedSrcLines)
		{
			List<IFrameLine> newLines = new List<IFrameLine>();
			foreach (Geo.Line2dObj line in lines)
			{
				IFrameLine srcLine = GetSourceFrameLine(line);
				if (IsSourceLineFromDivider(srcLine, divider))
				{					
					Geo.Line2dObj srcGeoLine = (srcLine as ILineShape).GeoLine;
					if (!updatedSrcLines.ContainsKey(srcGeoLine))
					{
						// Reshapes the divider's own geometry; for an arc, the piece's midpoint
						// becomes the on-arc point.
						srcGeoLine.From = line.From;
						srcGeoLine.To = line.To;
						if (srcGeoLine is Geo.Arc2dAbs) (srcGeoLine as Geo.Arc2dAbs).OnArc = line.MidPoint;

						ActiveFrameLine(divider, srcLine, true, srcLine);
						newLines.Add(srcLine);
						updatedSrcLines[srcGeoLine] = null;
					}
					else
					{
						// A valid arc is rebuilt as a frame arc, anything else as a straight frame
						// line between the same endpoints.
						IFrameLine nl;
						if (!line.IsValidArc)
							nl = CreateFrameLine(new Geo.Line2d(line.From, line.To));
						else
							nl = CreateFrameArc(line as Geo.Arc2dAbs);
						ActiveFrameLine(divider, nl, true, srcLine);
						CopyDataFromSourceLine(nl, srcLine);

						newLines.Add(nl);
					}
				}
				else
				{
					// The new line keeps the piece's Data on its geometry, so GetSourceFrameLine
					// can still trace it back.
					IFrameLine nfl;
					if (!line.IsValidArc)
						nfl = CreateFrameLine(new Geo.Line2d(line.From, line.To));
					else
						nfl = CreateFrameArc(line as Geo.Arc2dAbs);
					(nfl as ILineShape).GeoLine.Data = line.Data;

					ActiveFrameLine(divider, nfl, IsNewLineActived(srcLine, divider), srcLine);
					CopyDataFromSourceLine(nfl, GetDividerCollidedFrameLine(divider, line));

					newLines.Add(nfl);
					continue;
				}
			}
			return newLines;
		}

		/// <summary>
		/// True when any poly line of the region is an active frame line; null lines are skipped,
		/// and a null region gives false.
		/// </summary>
		protected virtual bool IsNewRegionActiveDivider(Geo.Region2d targetRgn)
		{
			if (targetRgn == null) return false;

			bool hasActiveDiv = false;
			IList<Geo.Line2dObj> lines = targetRgn.PolyInfo.PolyLines;
			foreach (IFrameLine frameln in lines)
			{
				if (frameln != null && frameln.IsActive)
				{
					hasActiveDiv = true;
					break;
				}
			}
			return hasActiveDiv;
		}

		#endregion

		public virtual void Update()
		{
			// Each Update starts again from the current Decks, so results of an earlier call are
			// not carried over.
			_remainedRgns.Clear();
			_remainedRgns.AddRange(Decks);
			List<IShape> newDivs = new List<IShape>();

			List<Geo.Polygon2dObj> divSrc = new List<Geo.Polygon2dObj>();
			if (Dividers.Count > 0)
			{
				// decks is the pool searched for cuts: it follows _remainedRgns but also keeps cut
				// pieces that left no remainder, so later dividers can cut inside them. newRgns
				// maps such pieces to the divider that produced them.
				List<Geo.Polygon2dObj> decks = new List<Geo.Polygon2dObj>(_remainedRgns);
                Dictionary<Geo.Polygon2dObj, IShape> newRgns = new Dictionary<Geo.Polygon2dObj, IShape>();
				for (int j = 0; j < Dividers.Count; )
				{
					IShape div = Dividers[j];
					// Unaffected dividers pass through to newDivs unchanged; an affected divider
					// that fails any check below is left out of newDivs.
					if (!IsAffectedDivider(div))
					{
						newDivs.Add(div);

						j++;
						continue;
					}

					if (!IsValidDivider(div))
					{
						j++;
						continue;
					}

					Geo.Polygon2dObj rgn, retPoly;
					Geo.Poly2dInfo rhs;
					if (!GetNewRegion(decks, div, out rgn, out retPoly, out rhs))
					{
						j++;
						continue;
					}

					if (!IsNewRegionValid(retPoly, div))
					{
						j++;
						continue;
					}

					Geo.Region2d targetRgn = GetTargetRegion(div, retPoly);
					if (targetRgn == null)
					{
						j++;
						continue;
					}

					if (!IsNewRegionActiveDivider(targetRgn))
					{
						j++;
						continue;
					}

					UpdateDivider(div, targetRgn, false);
					newDivs.Add(div);
					// The cut deck is replaced in both lists by the source polygons of the
					// remainder.
					_remainedRgns.Remove(rgn);
					decks.Remove(rgn);

					divSrc.Clear();
					rhs.GetSourcePolygon2dObjs(divSrc);
					_remainedRgns.AddRange(divSrc);
					decks.AddRange(divSrc);

					// With no remainder, the cut piece itself goes back into decks and is recorded
					// against this divider.
					if (divSrc.Count == 0)
					{
						newRgns[retPoly] = div;
						decks.Add(retPoly);
					}

					IShape oldDiv;
					// If the deck just cut was an earlier divider's piece, that divider is
					// redefined from the remainder pieces or dropped. When divSrc is empty nothing
					// changes there, since no pieces are scored.
					if(newRgns.TryGetValue(rgn, out oldDiv))
					{
                        /// if first(old) one is auto divider and second(new) is self divider, first one sometimes redefine so remove that from newDivs
                        ProcessPrevSelfDivider(oldDiv, divSrc, newDivs, decks);
					}

					j++;
				}
			}
			// Self-intersecting leftovers are split before ProcessRemainedRegions sees them.
			ProcessSelfIntersectedRemaindedRgns();

			// process remained regions
			ProcessRemainedRegions(newDivs);

			UpdateDividers(newDivs);
		}

		/// <summary>
		/// Picks the polygon with the most lines traced back to the old divider, the first one
		/// winning ties; if none has such a line, nothing changes. The fourth argument receives
		/// Update's decks list, from which a reclaimed polygon is removed along with _remainedRgns.
		/// </summary>
		private void ProcessPrevSelfDivider(IShape oldSelfDiv, List<Geo.Polygon2dObj> polys, List<IShape> newDivs, List<Geo.Polygon2dObj> divSrc)
		{
			/// if first(old) one is auto divider and second(new) is self divider, first one sometimes redefine so remove that from newDivs
			int maxIndiedLineCnt = 0;
			Geo.Polygon2dObj maxPoly = null;
			foreach (Geo.Polygon2dObj poly in polys)
			{
				int indiedLineCnt = 0;
				foreach (Geo.Line2dObj l in poly.PolyInfo.PolyLines)
				{
					if (IsSourceLineFromDivider(GetSourceFrameLine(l), oldSelfDiv)) indiedLineCnt++;
				}
				if (indiedLineCnt > maxIndiedLineCnt)
				{
					maxIndiedLineCnt = indiedLineCnt;
					maxPoly = poly;
				}
			}
			if (maxPoly != null)
			{
				Geo.Region2d newTargetRegion = GetTargetRegion(oldSelfDiv, maxPoly);
				if(newTargetRegion != null && IsNewRegionActiveDivider(newTargetRegion))
				{
					UpdateDivider(oldSelfDiv, newTargetRegion, false);
					_remainedRgns.Remove(maxPoly);
					divSrc.Remove(maxPoly);
				}
				else
				{
					newDivs.Remove(oldSelfDiv);
				}
			}
		}

		/// <summary>
		/// Replaces each leftover polygon by its pieces when DivideSelfIntersection reports a
		/// division, otherwise keeps it as it is.
		/// </summary>
		private void ProcessSelfIntersectedRemaindedRgns()
		{
			if (_remainedRgns.Count == 0) return;


			List<Geo.Polygon2dObj> refinedOuters = new List<Geo.Polygon2dObj>();
			foreach (Geo.Polygon2dObj outer in _remainedRgns)
			{
				List<Geo.Polygon2dObj> selfDividedOuters = new List<Geo.Polygon2dObj>();
				if (Geo.GeoApiPoly.DivideSelfIntersection(outer.PolyInfo, selfDividedOuters, true, true, true, false))
					refinedOuters.AddRange(selfDividedOuters);
				else
					refinedOuters.Add(outer);
			}
			_remainedRgns.Clear();
			_remainedRgns.AddRange(refinedOuters);
		}
	}
}
