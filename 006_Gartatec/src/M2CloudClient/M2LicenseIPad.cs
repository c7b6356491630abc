/*
 * Concrete iPad license client that adds nothing beyond its base constructor and application
 * attribute.
 */
namespace Gartatec.M2CloudClient
{
    [LicenseApp("M2_IPad", Desc="M2 for iPad")]
    public class M2LicenseIPad: M2LicenseIOs, IM2IPadLicense
    {
        public M2LicenseIPad(Gartatec.M2CloudData.IM2License licData):base(licData)
        {
        }
    }
}
