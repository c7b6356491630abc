using System;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.Licenses
{
    public static class LicenseExtension
    {
        /// <summary>
        /// This condition shares the DateTime.MinValue test with IsExceedsQuotaLimitation, so any
        /// license that passes CanExtend also fails that check.
        /// </summary>
        public static bool CanExtend(this IM2LicenseClient license)
        {
            // only a non-trial license with an instance id
            // and an expiration date can be extended.
            return !license.IsTrial && !String.IsNullOrEmpty(license.InstanceId) && license.Expiration != DateTime.MinValue;
        }

        public static bool IsLicenseValid(this IM2LicenseClient license)
        {
            // All three flags must be clear. A blank license is invalid whatever its expiration.
            return !license.IsBlank && !license.IsLicenseExpired && !license.IsDisabled;
        }

        /// <summary>
        /// Uses the MinValue expiration as a marker, so this is also true for a license with no
        /// expiration date set.
        /// </summary>
        public static bool IsExceedsQuotaLimitation(this IM2LicenseClient license)
        {
            return license.Expiration == DateTime.MinValue;
        }
    }
}
