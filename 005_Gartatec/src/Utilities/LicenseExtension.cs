/*
 * Reads license state: each feature check is true only when the license's Functions holds that
 * key, and the expiration is returned as a local short date string.
 */
using Gartatec.M2CloudClient;

namespace Gartatec.Utilities
{
    public static class LicenseExtension
    {
        public static bool IsPlanImageEnabled(this IM2LicenseClient license)
        {
            return license.Functions.ContainsKey("PlanImage");
        }

        public static bool IsEstimateByLayerEnabled(this IM2LicenseClient license)
        {
            return license.Functions.ContainsKey("EstimateByLayer");
        }

        public static bool IsCADExportEnabled(this IM2LicenseClient license)
        {
            return license.Functions.ContainsKey("CADExport");
        }

        public static bool IsLayerDuplicationEnabled(this IM2LicenseClient license)
        {
            return license.Functions.ContainsKey("LayerDuplication");
        }

        public static bool IsRoomDuplicationEnabled(this IM2LicenseClient license)
        {
            return license.Functions.ContainsKey("RoomDuplication");
        }

        public static string GetExpirationDate(this IM2LicenseClient client)
        {
            // Expiration is converted to local time, then "d" formats it with the current
            // culture's short date pattern, so the text differs by device locale.
            var timeValue = client.Expiration.ToLocalTime();
            return timeValue.ToString("d");
        }

        public static bool IsTileGroutChartEnabled(this IM2LicenseClient license)
        {
            return license.Functions.ContainsKey("TileGroutChart");
        }
    }
}
