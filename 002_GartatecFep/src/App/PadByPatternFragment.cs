/*
 * By-pattern assignment list for the pad layout, created with the project id in its arguments.
 * Only tile pattern rows can be dragged; product rows shown beneath an expanded pattern cannot.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.Production;
using Gartatec.Fep.Views;
using Gartatec.Utilities;
using Gartatec.ValvoLio;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Graphics;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Tools;
using Gartatec.Droid.App;
using Android.Content;

namespace Gartatec.Fep.App
{
    public class PadByPatternFragment : ByPatternFragment
    {
        public static PadByPatternFragment NewInstance(string projectId)
        {
            return new PadByPatternFragment()
            {
                Arguments = BaseProductsFragment.CreateArguments(projectId)
            };
        }

        protected override bool CanPerformDrag(int position)
        {
            // Product rows under an expanded pattern return false here, as do positions with no
            // item.
            return _adapter.IsTilePatternItem(position);
        }
    }
}
