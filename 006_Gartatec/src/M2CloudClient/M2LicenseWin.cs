/*
 * Windows license class. Each boolean property asks HasFunction from M2FepLicenseClient whether
 * the licence data grants a named function, and its LicenseFun tag carries that same name plus a
 * description. Four functions, Companion, AutoTakeoff, MultiTexture and Table, are tagged
 * IsDefaultOff = true, while the rest leave it false. M2CtpLicenseWin derives from this class, so
 * a property added here also appears on that licence.
 */
using System;
using Gartatec.M2CloudData;

namespace Gartatec.M2CloudClient
{
    [LicenseApp("M2_Win", Desc = "M2 for Windows")]
    public class M2LicenseWin : M2FepLicenseClient, IM2WinLicense
    {
        /// <summary>
        /// Passes the licence data to M2FepLicenseClient, which HasFunction then queries.
        /// </summary>
        public M2LicenseWin(IM2License licData)
            : base(licData)
        {
        }

        /// <summary>
        /// IsDefaultOff only marks the tag; the getter still answers from HasFunction, so the flag
        /// matters only to code that reads the attributes.
        /// </summary>
        [LicenseFun("Companion", Desc = "Companion version", IsDefaultOff = true)]
        public bool IsCompanion
        {
            get { return HasFunction("Companion"); }
        }

        [LicenseFun("TilePatternDesign", Desc = "Tile Pattern Design")]
        public bool IsTilePatternDesignEnabled
        {
            get { return HasFunction("TilePatternDesign"); }
        }

        [LicenseFun("TileReplacement", Desc = "Tile Replacement")]
        public bool IsTileReplacementEnabled
        {
            get { return HasFunction("TileReplacement"); }
        }

        [LicenseFun("RandomTilePattern", Desc = "Random Tile Pattern")]
        public bool IsRandomTilePatternEnabled
        {
            get { return HasFunction("RandomTilePattern"); }
        }

        [LicenseFun("EstimateByLayer", Desc = "Estimate By Layer")]
        public bool IsEstimateByLayerEnabled
        {
            get { return HasFunction("EstimateByLayer"); }
        }

        [LicenseFun("EstimateByPhase", Desc = "Estimate By Phase")]
        public bool IsEstimateByPhaseEnabled
        {
            get { return HasFunction("EstimateByPhase"); }
        }

        [LicenseFun("RoomDuplication", Desc = "Room Duplication")]
        public bool IsRoomDuplicationEnabled
        {
            get { return HasFunction("RoomDuplication"); }
        }

        [LicenseFun("LayerDuplication", Desc = "Layer Duplication")]
        public bool IsLayerDuplicationEnabled
        {
            get { return HasFunction("LayerDuplication"); }
        }

        [LicenseFun("CADExport", Desc = "CAD File Export")]
        public bool IsCADExportEnabled
        {
            get { return HasFunction("CADExport"); }
        }

        [LicenseFun("BatchPlanImport", Desc = "Batch Plan Import")]
        public bool IsBatchPlanImportEnabled
        {
            get { return HasFunction("BatchPlanImport"); }
        }

        /// <summary>
        /// The property name spells SetUp while the function string is BatchPlanScaleSetup; callers
        /// use the first and the licence data uses the second.
        /// </summary>
        [LicenseFun("BatchPlanScaleSetup", Desc = "Batch Plan Scale Setup")]
        public bool IsBatchPlanScaleSetUpEnabled
        {
            get { return HasFunction("BatchPlanScaleSetup"); }
        }

        [LicenseFun("StaggerCut", Desc = "Stagger Cut")]
        public bool IsStaggerCutEnabled
        {
            get { return HasFunction("StaggerCut"); }
        }

        [LicenseFun("RollAllocation", Desc = "Roll Allocation")]
        public bool IsRollAllocationEnabled
        {
            get { return HasFunction("RollAllocation"); }
        }

        [LicenseFun("TileGroutChart", Desc = "Tile Grout Chart")]
        public bool IsTileGroutChartEnabled
        {
            get { return HasFunction("TileGroutChart"); }
        }

        /// <summary>
        /// Tagged off by default like Companion. The name in the tag and the one passed to
        /// HasFunction must stay identical, since nothing here ties them together.
        /// </summary>
        [LicenseFun("AutoTakeoff", Desc = "Auto takeoff", IsDefaultOff = true)]
        public bool IsAutoTakeoffEnabled
        {
            get { return HasFunction("AutoTakeoff"); }
        }

        [LicenseFun("MultiTexture", Desc = "Multi-Texture of product", IsDefaultOff = true)]
        public bool IsMultiTextureEnabled
        {
            get { return HasFunction("MultiTexture"); }
        }

        [LicenseFun("Table", Desc = "Table", IsDefaultOff = true)]
        public bool IsTableEnabled
        {
            get { return HasFunction("Table"); }
        }
    }
}
