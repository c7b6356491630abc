/*
 * Adds three feature flags to the base license client, each reporting whether the wrapped license
 * data holds the named function key; the class stays abstract so concrete app licenses derive from
 * it.
 */
namespace Gartatec.M2CloudClient
{
    public abstract class M2FepLicenseClient : M2LicenseClient, IM2FepWinLicense
    {
        public M2FepLicenseClient(Gartatec.M2CloudData.IM2License data) : base(data)
        {
        }

        [LicenseFun("PlanImage", Desc="Plan Image")]
        public bool IsPlanImageEnabled
        {
            get { return HasFunction("PlanImage"); }
        }

        [LicenseFun("TopImage", Desc="Top Image")]
        public bool IsTopImageEnabled
        {
            get { return HasFunction("TopImage"); }
        }

        [LicenseFun("Disto", Desc = "Disto")]
        public bool IsDistoEnabled
        {
            get { return HasFunction("Disto"); }
        }

    }
}
