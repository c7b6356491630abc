/*
 * Enumerates the channels through which a user found the company, each carrying display text in
 * its Description attribute.
 */
namespace Gartatec.Fep.App
{
    using System.ComponentModel;
    using Android.Content;
    using Android.OS;
    using Android.Widget;
    using Gartatec.Droid.DetailItems;
    using Gartatec.Fep.Model;
    using Gartatec.Utilities;

    public enum FindUsChannel
    {
        [Description("Google Or Other")]
        GoogleOrOther = 0,
        [Description("Trade Magazines")]
        TradeMagazines = 1,
        [Description("Trade Shows")]
        TradeShows = 2,
        [Description("StarNet")]
        StarNet = 3,
        [Description("FUSE")]
        FUSE = 4,
        [Description("Manufactures")]
        Manufactures = 5,
        [Description("Software Partners")]
        SoftwarePartners = 6,
        /// <summary>
        /// Referrals and Others take negative values, which keeps them apart from the run of
        /// channels numbered up from zero.
        /// </summary>
        [Description("Referrals")]
        Referrals = -2,
        [Description("Others")]
        Others = -1,
    }
}
