/*
 * Holds the estimate for one tile product, extending the area result with a per-result TileSetting
 * that starts from the global settings for that tile and is saved as a child element. Calculation
 * goes through a tile calc object created for the product: per-assignment usage is scaled by
 * duplication and written back into the assignment, and the usage text gains a piece count. Addons
 * on a tile that is not the primary tile of its assignment get an error flag before the base addon
 * calculation runs.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Fep.Model.Shapes;
using Gartatec.Fep.Model;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("TileResult", IsUnique = false, OnlyRefByOwner = true)]
	class TileEstimateResult : AreaEstimateResult, ITileEstimateResult
    {
        #region Constructor
        protected TileEstimateResult() : base()
        {
            _setting = new TileSetting();
        }

        public TileEstimateResult(IEstimateArea ea, IProduct prod, bool isAddon)
            : base(ea, prod, isAddon)
        {
            ITileProduct tileProd = prod as ITileProduct;
            if (tileProd == null)
                throw new ArgumentException();

            _setting = new TileSetting();
            _setting.TargetTile = tileProd;
            _setting.CopyFrom(FepShape.Settings.GetTileSetting(TileProduct));
        }
        #endregion
        protected TileSetting _setting;
       
        public TileSetting Setting
        {
            get { return _setting; }
        }

        public ITileProduct TileProduct
        {
            get { return Product as ITileProduct; }
        }

        public override string UsageString
        {
            get
            {
                return base.UsageString + " (" + TilePieceCount.ToString() + "PCs)";
            }
        }

        public int TilePieceCount
        {
            get
            {
                // Piece count is the boxed usage divided by the area of one tile polygon, rounded
                // up with GeoMath.RoundUpInt; for example a usage of 2.1 tile areas becomes 3
                // pieces.
                double ret = BoxedUsage / TileProduct.TilePolygon.SignedArea;
                return GeoMath.RoundUpInt(ret, 3);
            }
        }

        #region Calc methods
        protected override object InitEstimateObj()
        {
            return TileCalcObj.CreateCalcObj(TileProduct, this);
        }

        protected override bool EstimateAssignments(object obj, IList<IAssignment> ags, EstimatingEventArgs args)
        {
            TilePieceCalcObj calcObj = obj as TilePieceCalcObj;
            // When the object is not a TilePieceCalcObj, no grouped calculation is done and true
            // is returned.
            if (calcObj == null)
                return true;

            return calcObj.Calc(ags, args);
        }

        protected override void EstimateAssignment(object obj, IAssignment ag, double gShapeQty, int duplication,
            int repetition, out double shapeQty, out double usage)
        {
            TileCalcObj calcObj = obj as TileCalcObj;
            calcObj.Calc(ag, out shapeQty, out usage);

            // Both quantity and usage are multiplied by the duplication before being stored, so a
            // usage of 4 with duplication 3 is recorded as 12.
            shapeQty *= duplication;
            usage *= duplication;

            // apply usage to assignment
            ag.SetUsage(Product, usage);
            ag.SetTileArea(TileProduct, shapeQty);
        }
        #endregion

        #region Addon calculation
        protected override bool CalculateAddon(IAssignment ag, double shapeQty, double usage, double basePeri, 
            double seamLength, double groutVolume, IProductAddon addon, IEstimateResult addonEr)
        {
            // if secondary-tile product then add specified error
            if ((addonEr.Error & ResultError.SecondaryTileAddon) == 0)
            {
                // secondary tile
                if (!GetIsPrimaryTile(ag))
                {
                    // Only the tile-based addon methods listed here are flagged; other methods on
                    // a secondary tile pass through unchanged, and base.CalculateAddon runs in
                    // every case.
                    switch (addon.Method)
                    {
                        case AddonMethod.TilePerimeterMode:
                        case AddonMethod.TilePieceMode:
                        case AddonMethod.TilePerimeterCostAroundOneTilePiece:         // F-X mode
                        case AddonMethod.TilePerimeterCostAroundAllTilePiece:
                        case AddonMethod.TilePerimeterCostAroundShapePiece:
                            addonEr.Error |= ResultError.SecondaryTileAddon;
                            addonEr.LastErrorShape = GetErrorShapeName(ag.AssignShape);
                            break;
                    }
                }
            }

            return base.CalculateAddon(ag, shapeQty, usage, basePeri, seamLength, groutVolume, addon, addonEr);
        }
        #endregion

        #region Helper functions
        /// <summary>
        /// A tile pattern counts its first tile product as primary and an empty pattern has none;
        /// casting to object makes the test a reference comparison.
        /// </summary>
        private bool GetIsPrimaryTile(IAssignment ag)
        {
            ITilePattern tpParent = ag.FirstProduct as ITilePattern;
            // not a pattern: primary tile only if it is the first product itself
            if (tpParent == null)
                return TileProduct == ag.FirstProduct;

            if (tpParent.TileProducts.Count == 0)
                return false;

            return (object)tpParent.TileProducts[0] == (object)TileProduct;
        }
        #endregion

        #region Xml implementation
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            _setting.CopyFrom(XmlToolkit.FromChildElement(xmlEle, cnt, "setting") as TileSetting);
            // The base load runs first so Product is available here; TargetTile is set after
            // CopyFrom so it points to this result's own tile.
            _setting.TargetTile = TileProduct;
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.ToChildElement(xmlEle, cnt, "setting", _setting);
        }
        #endregion
    }
}
