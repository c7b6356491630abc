/*
 * Builds the toolbar of edit actions for one selected shape. SetShape stores the shape and turns
 * its runtime type into a list of (action, value, value) tuples. ItemCount and binding read only
 * that list, so nothing is shown until SetShape has run. Each bound item shows a fixed icon, a
 * preview bitmap of the shape's current setting, or a swatch of its current colour. A click raises
 * ItemClick with the item's action, the stored shape and the clicked view. ItemHolder inflates the
 * shared item layout and is reused by the other adapters in this namespace.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using SkiaSharp;
using SkiaSharp.Views.Android;

namespace Gartatec.Sketchs.Adapters
{
    public class EditToolAdapter : RecyclerView.Adapter
    {
        private const int RectWidth = 35;
        /// <summary>
        /// One entry per toolbar item. Item1 selects the action. Item2 and Item3 hold the shape's
        /// current values used to draw the preview, for example a ShapeSize, an ArrowStyle, a
        /// TextLocations or a boxed float font size. Both are null for actions with no preview, and
        /// the field itself stays null until SetShape is called.
        /// </summary>
        public IList<(EditShapeAction, object, object)> _sources;

        public EditToolAdapter()
        {
        }


        public event EventHandler<EditToolEventArgs> ItemClick;

        public IShape Shape { get; private set; }

        public override int ItemCount
        {
            get
            {
                // Before SetShape there is no list, so the toolbar is empty rather than throwing.
                if (_sources != null)
                {
                    return _sources.Count;
                }

                return 0;
            }
        }

        public void SetShape(IShape shape)
        {
            Shape = shape;
            // The list is rebuilt from the shape as it is at this moment; later changes to the
            // shape are not reflected until SetShape runs again.
            _sources = GetEditActions(shape);
        }

        /// <summary>
        /// RecyclerView reuses holders, so the tint and unselected background are reset first.
        /// Otherwise a holder could keep the look of the item it showed before. The switch then
        /// either sets a fixed icon or builds a preview shape, and the preview is rendered to a
        /// bitmap at the end.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemholder = holder as ItemHolder;
            var dColor = new Android.Graphics.Color(itemholder.Image.Context.GetColor(Resource.Color.tool_button_color));
            itemholder.Image.SetColorFilter(new Android.Graphics.Color((int)dColor));
            itemholder.Image.SetBackgroundResource(Resource.Drawable.round_button_unselect);
            var item = _sources[position];
            IShape shape = null;

            switch (item.Item1)
            {
                case EditShapeAction.Delete:
                    itemholder.Image.SetImageResource(Resource.Drawable.trash_icon);
                    break;
                case EditShapeAction.Input:
                    itemholder.Image.SetImageResource(Resource.Drawable.input);
                    break;
                case EditShapeAction.ChangeSize:
                    // The type patterns only match when the stored value has exactly the expected
                    // type. On a mismatch, shape stays null and the image is left as it was.
                    if (item.Item2 is ShapeSize s)
                    {
                        shape = ShapeHelper.GetShape(s);
                    }
                    break;
                case EditShapeAction.ChangeSingleArrowStyle:
                    if (item.Item2 is ArrowStyle arrSingle)
                    {
                        shape = ShapeHelper.GetSingleArrowShape(arrSingle);
                    }
                    break;
                case EditShapeAction.ChangeDoubleArrowStyle:
                    if (item.Item2 is ArrowStyle arrDouble)
                    {
                        shape = ShapeHelper.GetDoubleArrowShape(arrDouble);
                    }
                    break;
                case EditShapeAction.ChangeTextLocation:
                    if (item.Item2 is Dimension.TextLocations tl)
                    {
                        shape = ShapeHelper.GetShape(tl);
                    }
                    break;
                case EditShapeAction.ChangeFontSize:
                    // A boxed value matches only as a float, so a font size stored as a double
                    // would not produce a preview.
                    if (item.Item2 is float size)
                    {
                        shape = ShapeHelper.GetShape(size);
                    }
                    break;
                case EditShapeAction.ChangeArrowStyleAndTextLocation:
                    // Both parts must match before a preview is drawn. The combined entry comes
                    // from a Dimension: its arrow style in Item2 and its text location in Item3.
                    if (item.Item2 is ArrowStyle arrStyle)
                    {
                        if (item.Item3 is Dimension.TextLocations dtl)
                        {
                            shape = ShapeHelper.GetShape(arrStyle, dtl);
                        }
                    }
                    break;
                case EditShapeAction.ChangeColor:
                    // The ChangeColor tuple carries nulls, so the colour is read from the
                    // adapter's stored shape instead.
                    SetColor(itemholder.Image, Shape);
                    break;
                default:
                    break;
            }

            // Only the preview cases reach here with a shape. Delete and Input already set their
            // icon resources above.
            if (shape != null)
            {
                itemholder.Image.SetScaleType(ImageView.ScaleType.FitXy);
                itemholder.Image.SetImageBitmap(GetBitmap(shape));
            }
        }

        /// <summary>
        /// Tints the select-style drawable with the shape's colour and makes it the view's
        /// background. IStroke is tested before Text, so a shape that is both uses its stroke
        /// colour. Any other shape leaves the background set during binding unchanged.
        /// </summary>
        private void SetColor(ImageView view, IShape shape)
        {
            var drawable = ContextCompat.GetDrawable(view.Context, Resource.Drawable.color_button_select);

            var color = Android.Graphics.Color.Transparent;
            bool hasColor = false;
            if (shape is IStroke stroke)
            {
                color = Convert.ToColor(stroke.StrokeColor);
                hasColor = true;
            }
            else if (shape is Text t)
            {
                color = Convert.ToColor(t.ForegroundColor);
                hasColor = true;
            }

            if (hasColor)
            {
                drawable.SetBackgroundColorFilter(color, Android.Graphics.PorterDuff.Mode.Overlay);
                view.Background = drawable;
            }

        }

        /// <summary>
        /// The first matching branch wins, so Arrow, Dimension and Text are checked before the
        /// IStroke fallback. Every list ends with Delete. A shape of none of these kinds gets
        /// Delete alone. For example, a Dimension yields five items: colour, input, size from its
        /// inner arrow's stroke width, arrow style plus text location, and delete.
        /// </summary>
        private IList<(EditShapeAction, object, object)> GetEditActions(IShape shape)
        {
            if (shape is Arrow arrow)
            {
                return new (EditShapeAction, object, object)[] {
                    (EditShapeAction.ChangeColor,null,null),
                    (EditShapeAction.ChangeSize,SketchEnviroments.GetShapeSize(arrow.StrokeWidth),null),
                    (EditShapeAction.ChangeSingleArrowStyle,arrow.ArrowStyle,null),
                    (EditShapeAction.Delete,null,null)
                    };
            }
            else if (shape is Dimension dim)
            {
                return new (EditShapeAction, object, object)[] {
                    (EditShapeAction.ChangeColor,null,null),
                    (EditShapeAction.Input,null,null),
                    (EditShapeAction.ChangeSize,SketchEnviroments.GetShapeSize(dim.Arrow.StrokeWidth),null),
                    (EditShapeAction.ChangeArrowStyleAndTextLocation,dim.Arrow.ArrowStyle,dim.TextLocation),
                    (EditShapeAction.Delete,null,null)};
            }
            else if (shape is Text text)
            {
                return new (EditShapeAction, object, object)[] {
                    (EditShapeAction.ChangeColor,null,null),
                    (EditShapeAction.Input,null,null),
                    (EditShapeAction.ChangeFontSize,text.FontSize,null),
                    (EditShapeAction.Delete,null,null)};
            }
            else if (shape is IStroke stroke)
            {
                return new (EditShapeAction, object, object)[] {
                    (EditShapeAction.ChangeColor,null,null),
                    (EditShapeAction.ChangeSize,SketchEnviroments.GetShapeSize(stroke.StrokeWidth),null),
                    (EditShapeAction.Delete,null,null)};
            }
            else
            {
                return new (EditShapeAction, object, object)[] {
                    (EditShapeAction.Delete,null,null)};
            }
        }

        private Bitmap GetBitmap(IShape shape)
        {
            return ShapeHelper.GetBitmap(shape, true);
        }

        /// <summary>
        /// The click handler is attached once per holder. It reads BindingAdapterPosition when the
        /// click happens, so it reports the item the holder currently shows rather than the one it
        /// was created for.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var holder = ItemHolder.Create(parent);

            holder.ItemView.Click += (s, e) => {
                var position = holder.BindingAdapterPosition;
                var source = _sources[position];
                ItemClick?.Invoke(this, new EditToolEventArgs() { EditShapeAction = source.Item1, Shape = Shape, View = holder.ItemView });
            };

            return holder;
        }
    }

    public class ItemHolder : RecyclerView.ViewHolder
    {
        public ItemHolder(View itemView) : base(itemView)
        {
            Image = itemView.FindViewById<ImageView>(Resource.Id.imageView);
        }

        public ImageView Image { get; private set; }

        public static ItemHolder Create(ViewGroup group)
        {
            // The parent is passed so the item's layout params are resolved against it.
            // attachToRoot is false because RecyclerView adds the view itself.
            var v = LayoutInflater.From(group.Context).Inflate(Resource.Layout.item_tool, group, false);
            return new ItemHolder(v);
        }
    }
}
