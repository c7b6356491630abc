/*
 * Shows a menu row with four entries for a project, forwarding taps on product, rooms, photos and
 * orders to callbacks set by the caller.
 */
namespace Gartatec.Fep.App;

using Android.Content;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.Projects;

public class DiagramMenuItem : DetailItem<ProjectInfo, ProjectInfo, ProjectInfo>
{
    public DiagramMenuItem(IDetailItemHost<ProjectInfo> host) : base(host)
    {
       
    }

    /// <summary>
    /// Callbacks may be left null; because of the null-conditional invoke, tapping an entry with no
    /// callback does nothing.
    /// </summary>
    public System.Action OnRoomsClicked { get; set; }
    public System.Action OnPhotosClicked { get; set; }
    public System.Action OnOrdersClicked { get; set; }
    public System.Action OnProductClicked { get; set; }

    /// <summary>
    /// Each call inflates a new view and attaches new click handlers to it; the handlers read the
    /// properties at tap time, so callbacks set later still take effect.
    /// </summary>
    public override View CreateView()
    {
        var rootView = InflateView(Resource.Layout.diagram_menu_item);
        var productItem = rootView.FindViewById<LinearLayout>(Resource.Id.product_item);
        productItem.Click += (s, e) =>
        {
            OnProductClicked?.Invoke();
        };
        var roomsItem = rootView.FindViewById<LinearLayout>(Resource.Id.rooms_item);
        roomsItem.Click += (s, e) =>
        {
            OnRoomsClicked?.Invoke();
        };
        var photosItem = rootView.FindViewById<LinearLayout>(Resource.Id.photos_item);
        photosItem.Click += (s, e) =>
        {
            OnPhotosClicked?.Invoke();
        };
        var ordersItem = rootView.FindViewById<LinearLayout>(Resource.Id.orders_item);
        ordersItem.Click += (s, e) =>
        {
            OnOrdersClicked?.Invoke();
        };
        return rootView;
    }
}
