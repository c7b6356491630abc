/*
 * Android phone and pad license classes share one abstract base. Each boolean property on that
 * base reports, through HasFunction from M2FepLicenseClient, whether the licence data grants a
 * named function. Each property's LicenseFun tag repeats the name string passed to HasFunction, so
 * a tag and its check must change together. The two concrete classes differ only in their
 * LicenseApp id and the interface they implement.
 */
using Gartatec.M2CloudData;

namespace Gartatec.M2CloudClient
{
    [LicenseApp("M2_Droid_Phone", Desc = "M2 for Android Phone")]
    public class M2LicenseDroidPhone : M2LicenseDroid, IM2DroidPhoneLicense
    {
        public M2LicenseDroidPhone(IM2License licData) : base(licData) { }
    }
    [LicenseApp("M2_Droid_Pad", Desc = "M2 for Android Pad")]
    public class M2LicenseDroidPad : M2LicenseDroid, IM2DroidPadLicense
    {
        public M2LicenseDroidPad(IM2License licData) : base(licData) { }
    }

    public abstract class M2LicenseDroid : M2FepLicenseClient, IM2DroidLicense
    {
        public M2LicenseDroid(IM2License licData) : base(licData) { }

        /// <summary>
        /// None of these tags set IsDefaultOff, so it stays false for every Android function.
        /// </summary>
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

    }
}
