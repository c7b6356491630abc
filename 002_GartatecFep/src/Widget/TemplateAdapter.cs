/*
 * Binds shapes to template rows, showing the shape, its label and an optional menu button. On
 * tablets it forces the shape view to a set size.
 */
using AndroidX.RecyclerView.Widget;
using Gartatec.Fep.Model;
using Gartatec.Droid.Widget;
using Android.Views;

namespace Gartatec.Fep.Widget
{
    public class TemplateAdapter : RecyclerViewAdapter<IShape>
    {
        public TemplateViewHolder TemplateViewHolder { get; set; }
        public bool MenuEnable { get; set; }
        public bool IsPad { get; set; }
        public int ShapeViewWidth { get; set; }
        public int ShapeViewHeight { get; set; }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Keeps the last bound holder in the public property; each bind replaces it.
            TemplateViewHolder = (TemplateViewHolder)holder;
            TemplateViewHolder.ImageButton.Visibility = MenuEnable ? ViewStates.Visible : ViewStates.Gone;
            // Items that are not ILabelShape become null here, giving a null shape and an empty
            // label.
            ILabelShape s1 = GetItem(position) as ILabelShape;
            TemplateViewHolder.ShapeView.Shape = s1;
            TemplateViewHolder.TextView.Text = s1 == null || string.IsNullOrEmpty(s1.Label) ? string.Empty : s1.Label;

            if (IsPad)
            {
                // Sizes are applied only when IsPad; otherwise the layout's own size is kept.
                TemplateViewHolder.ShapeView.LayoutParameters.Width = ShapeViewWidth;
                TemplateViewHolder.ShapeView.LayoutParameters.Height = ShapeViewHeight;
            }
        }

        public void RemoveItem(int position)
        {
            Data.RemoveAt(position);
            // Notifies only the removed position, so RecyclerView can animate the removal.
            NotifyItemRemoved(position);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new TemplateViewHolder(parent, this);
        }
    }
}
