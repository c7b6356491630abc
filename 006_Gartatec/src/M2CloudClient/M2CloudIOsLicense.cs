/*
 * iOS license classes. An abstract base lists the iPhone licence's function flags, each answered
 * by HasFunction with the same name its LicenseFun tag carries, and adds RollAllocation beyond the
 * Android set. The iPhone class takes these flags under its own application id. The Measure Pro
 * and RenoPlan classes derive straight from M2FepLicenseClient, so they expose no function
 * properties of their own here.
 */
using Gartatec.M2CloudData;

namespace Gartatec.M2CloudClient
{
    public abstract class M2LicenseIOs : M2FepLicenseClient, IM2IOsLicense
    {
        public M2LicenseIOs(IM2License licData) : base(licData) { }

        [LicenseFun("EstimateByLayer", Desc = "Estimate By Layer")]
        public bool IsEstimateByLayerEnabled
        {
            get { return HasFunction("EstimateByLayer"); }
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

        [LicenseFun("TileGroutChart", Desc = "Tile Grout Chart")]
        public bool IsTileGroutChartEnabled
        {
            get { return HasFunction("TileGroutChart"); }
        }

        /// <summary>
        /// Exists on the iOS and Windows licences but has no counterpart in the Android base.
        /// </summary>
        [LicenseFun("RollAllocation", Desc = "Roll Allocation")]
        public bool IsRollAllocationEnabled
        {
            get { return HasFunction("RollAllocation"); }
        }     
    }

    [LicenseApp("M2_IPhone", Desc = "M2 for iPhone")]
    public class M2LicenseIPhone : M2LicenseIOs, IM2IPhoneLicense
    {
        public M2LicenseIPhone(IM2License licData) : base(licData) { }
    }

    /// <summary>
    /// Gets only what M2FepLicenseClient provides, plus this application id.
    /// </summary>
    [LicenseApp("MeasurePro_iOS", Desc = "The Measure Pro iOS")]
    public class TmpiOSLicense : M2FepLicenseClient, ITmpiOSLicense
    {
        public TmpiOSLicense(IM2License licData) : base(licData) { }
    }

    [LicenseApp("RenoPlan_iOS", Desc = "RenoPlan")]
    public class RenoPlanLicenseIOs : M2FepLicenseClient, IRenoPlanIOsLicense
    {
        public RenoPlanLicenseIOs(IM2License licData) : base(licData) { }
    }
}
