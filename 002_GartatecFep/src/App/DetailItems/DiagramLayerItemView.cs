/*
 * Draws one layer row: its name, a check text shown when selected, and an optional separator that
 * is removed from layout with Gone.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App.DetailItems
{
    public class DiagramLayerItemView : FrameLayout
    {
        TextView _checkTextView;

        public DiagramLayerItemView(Context context, ILayer layer, bool showSeperator) : base(context)
        {
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.view_diagram_layer_item, this);
            var layerNameTextView = view.FindViewById<TextView>(Resource.Id.layer_name_textview);
            _checkTextView = view.FindViewById<TextView>(Resource.Id.check_textview);
            var seperatorView = view.FindViewById<View>(Resource.Id.seperatorview);

            layerNameTextView.Text = GetLayerName(layer);
            seperatorView.Visibility = showSeperator ? ViewStates.Visible : ViewStates.Gone;
        }

        string GetLayerName(ILayer layer)
        {
            // Layers with Duplication above 1 get a count prefix. For example, a layer named Wall
            // with Duplication 3 shows as (x3)Wall, while 1 or 0 shows the plain name.
            int duplication = layer.Duplication;
            return duplication > 1
                ? $"(x{duplication}){layer.Name}"
                : layer.Name;
        }

        public void SetLayerSelected(bool selected)
        {
            // Selection is shown by setting the Checkmark string as text rather than by a view
            // state; empty text means unselected.
            _checkTextView.Text = selected
                ? Context.GetString(Resource.String.Checkmark)
                : string.Empty;
        }
    }
}
