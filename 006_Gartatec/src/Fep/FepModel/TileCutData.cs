/*
 * Holds the cut-piece record for one tile position in an assignment. It stores the piece's
 * original polygon, an optional alignment matrix, the region that results after alignment, and a
 * list of other cut pieces taken from it. The aligned and taken regions are computed lazily and
 * cached. Changing the alignment, or adding a taker, clears the matching cache. Taker links run
 * both ways: adding a taker also sets that taker's CutFrom to this record, and FromXml rebuilds
 * those links when it loads.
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
    /// <summary>
    /// 裁切地砖数据
    /// </summary>
    [Xmlable(xmlTag = "TileCutData", IsUnique = true)]
    class TileCutData : ITileCutData, IXmlable
    {
        #region Private Data

        private IAssignment _assignment;
        private ITileCutData _cutFrom;
        private TilePosition _pos;
        private Poly2dInfo _originalRegion;
        private Matrix2d _alignment;
        private Poly2dInfo _alignedRegion;
        /// <summary>
        /// _takers is the mutable list; _readOnlyTakers is the read-only wrapper over it that
        /// Takers hands out, and SetTakers keeps the two in step.
        /// </summary>
        private List<ITileCutData> _takers;
        private IList<ITileCutData> _readOnlyTakers;
        /// <summary>
        /// Union of the takers' aligned regions; null until computed, and reset whenever the takers
        /// change.
        /// </summary>
        private Poly2dInfo _takenRgn;

        #endregion

        #region Protected

        /// <summary>
        /// Leaves every field at its default; FromXml is what fills them in.
        /// </summary>
        protected TileCutData()
        {
        }

        #endregion

        #region Constructors

        public TileCutData(IAssignment ag, TilePosition pos, Poly2dInfo orgRgn)
        {
            _assignment = ag;
            _pos = pos;
            _originalRegion = orgRgn;
        }

        #endregion

        #region Public Properties

        public IAssignment Assignment
        {
            get { return _assignment; }
            internal set { _assignment = value; }
        }

        public Matrix2d Tile2DiagramMatrix
        {
            get
            {
                // Walks assignment, plan region, tile pattern and tile unit in turn; if any link
                // is missing the result is null.
                IPlanRegion agPR = _assignment == null ? null : _assignment.AssignShape as IPlanRegion;
                ITilePattern pat = agPR == null ? null : agPR.SurfaceProduct as ITilePattern;
                ITileUnit unit = pat == null ? null : pat.GetTileUnit(_pos.UnitIndex);
                if (unit == null)
                    return null;

                TileSymRotationInd symRotation;
                ITileProduct tile;
                // A replacer registered for this position overrides the unit's own tile, and its
                // rotation angle is what gets passed on below.
                if (_assignment.GetTileReplacer(_pos, out symRotation))
                    tile = symRotation.Tile;
                else
                    tile = unit.Tile;
                // Tiles calculated as waste add-ons yield no matrix.
                if (tile == null || tile.CalcMethod == TileCalcMethod.WasteAddon)
                    return null;

                return TilePatternEstimate.GetTile2DiagramMatrixOnPos(unit, _pos,
                    agPR.PatternPos, agPR.LayoutDirection, symRotation.SymRotationAngle);
            }
        }

        public ITileCutData CutFrom
        {
            get { return _cutFrom; }
            internal set { _cutFrom = value; }
        }

        public TilePosition Position
        {
            get { return _pos; }
        }

        public Poly2dInfo OriginalRegion
        {
            // Returns a copy so callers cannot change the stored polygon; InnerOriginalRegion
            // gives the shared instance to code inside the assembly, which must not modify it.
            get { return _originalRegion.Clone(false); }
        }

        internal Poly2dInfo InnerOriginalRegion
        {
            get { return _originalRegion; }
        }

        public Matrix2d Alignment
        {
            get { return _alignment == null ? null : new Matrix2d(_alignment); }
            // Stores a copy and clears the cached aligned region only when the matrix really
            // changes; setting null on an unaligned record, or an equal matrix, does nothing.
            internal set
            {
                if (_alignment == null && value == null)
                    return;
                if (_alignment != null && value != null && _alignment.IsMatrixEqual(value))
                    return;
                _alignment = value == null ? null : new Matrix2d(value);
                _alignedRegion = null;
            }
        }

        public bool IsAligned
        {
            get { return _alignment != null; }
        }

        public Poly2dInfo AlignedRegion
        {
            get { return InnerAlignedRegion.Clone(false); }
        }

        internal Poly2dInfo InnerAlignedRegion
        {
            get
            {
                // Built on first use from a copy of the original region, moved by the alignment if
                // one is set; the Alignment setter resets it to null so it is rebuilt.
                if (_alignedRegion == null)
                {
                    _alignedRegion = _originalRegion.Clone(false);
                    if (_alignment != null)
                        _alignedRegion.Transfrom(_alignment);
                }
                return _alignedRegion;
            }
        }

        public Poly2dInfo TakenRegion
        {
            get { return InnerTakenRegion == null ? null : InnerTakenRegion.Clone(false); }
        }

        /// <summary>
        /// Shared empty list returned by Takers while none have been added, so callers never get
        /// null.
        /// </summary>
        static readonly IList<ITileCutData> _emptyTakers = new List<ITileCutData>().AsReadOnly();

        internal Poly2dInfo InnerTakenRegion
        {
            get
            {
                // Cached result; AddTakers and FromXml set it back to null.
                if (_takenRgn != null)
                    return _takenRgn;

                // Adds up each taker's aligned region starting from null, so with no takers the
                // result stays null and is recomputed on every call; each taker must be a
                // TileCutData for the cast to succeed.
                for (int i = 0; i < Takers.Count; ++i)
                    _takenRgn += ((TileCutData)Takers[i]).InnerAlignedRegion;

                return _takenRgn;
            }
        }

        public IList<ITileCutData> Takers
        {
            get { return _readOnlyTakers == null ? _emptyTakers : _readOnlyTakers; }
        }

        private void SetTakers(List<ITileCutData> value)
        {
            if (_takers == value)
                return;
            _takers = value;
            if (_takers == null)
                _readOnlyTakers = null;
            else
                _readOnlyTakers = _takers.AsReadOnly();
        }

        public void AddTakers(ITileCutData taker)
        {
            // Ignores null and any taker already cut from a record, which also stops the same
            // taker being added twice, since the first add sets its CutFrom.
            if (taker == null)
                return;
            if (taker.CutFrom != null)
                return;
            if (_takers == null)
                SetTakers(new List<ITileCutData>());
            _takers.Add(taker);
            ((TileCutData)taker)._cutFrom = this;
            // Drops the cached taken region so the next read includes the new taker.
            _takenRgn = null;
        }

        private Poly2dInfo _tilePolyInfo = null;
        private Poly2dInfo InnerTilePolyInfo
        {
            get
            {
                // Cached once found; while no tile is found at the position, each call asks the
                // assignment again.
                if (_tilePolyInfo != null)
                    return _tilePolyInfo;
                if (_assignment != null)
                {
                    ITileProduct tile = _assignment.GetProductAt(Position);
                    if (tile != null)
                        _tilePolyInfo = tile.TilePolygon.PolyInfo;
                }
                return _tilePolyInfo;
            }
        }
        public bool HitTest(Point2d pt)
        {
            // A record with takers is hit-tested against the whole tile polygon, falling back to
            // the union of taker regions when no tile is found; otherwise the original region is
            // tried, then the aligned one when aligned.
            if (Takers.Count > 0)
            {
                Poly2dInfo pi = InnerTilePolyInfo;
                if (pi != null)
                    return pi.Contains(pt) >= 0;
                else
                    return InnerTakenRegion.Contains(pt) >= 0;
            }

            if (InnerOriginalRegion.Contains(pt) >= 0)
                return true;
            if (IsAligned && InnerAlignedRegion.Contains(pt) >= 0)
                return true;
            return false;
        }

        #endregion

        #region IXmlable Members

        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            int pos1 = xmlEle.GetInt32Attribute("pos1", 0);
            int pos2 = xmlEle.GetInt32Attribute("pos2", 0);
            int unitIndex = xmlEle.GetInt32Attribute("unitIndex", 0);
            _originalRegion = xmlEle.FromChildElementPoly2dInfo(cnt, "originalRegion");
            _pos = new TilePosition(pos1, pos2, unitIndex);
            _alignment = Matrix2d.FromString(xmlEle.GetAttribute("alignment"));
            _alignedRegion = null;

            // Reuses an existing takers list, so loaded takers are appended to it, and each one's
            // CutFrom is pointed back at this record.
            List<ITileCutData> takers = _takers == null ? new List<ITileCutData>() : _takers;
            xmlEle.FromChildElement<ITileCutData>(cnt, "takers", takers);

            foreach (TileCutData taker in takers)
                taker.CutFrom = this;

            SetTakers(takers);
            _takenRgn = null;
        }

        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.SetAttribute("pos1", _pos.Position1);
            xmlEle.SetAttribute("pos2", _pos.Position2);
            xmlEle.SetAttribute("unitIndex", _pos.UnitIndex);
            xmlEle.ToChildElement(cnt, "originalRegion", _originalRegion);

            // Alignment is written only when set, and takers only when a list exists.
            if (_alignment != null)
                xmlEle.SetAttribute("alignment", _alignment.ToString());

            if (_takers != null)
                xmlEle.ToChildElementLazy(cnt, "takers", _takers);
        }

        #endregion
    }
}
