/*
 * Offers the choices for one edit action on one shape and applies the picked value as an undoable
 * command. The choices are stroke sizes, single-arrow styles, font sizes, or dimension arrow
 * styles followed by text locations. Each choice is drawn as a preview bitmap, and the choice
 * matching the shape's current value is highlighted. A click goes through HandleCommand, which
 * runs a command holding the new and old values through CommandManager, and then ItemClicked is
 * raised. _selectedIndex is computed once in the constructor and is not recomputed when Shape,
 * ShapeAction or the shape's values change later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Gartatec.Commands;
using SkiaSharp;
using SkiaSharp.Views.Android;

namespace Gartatec.Sketchs.Adapters
{
    public class ShapeEditActionAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// GetSelectedIndex matches font sizes exactly. A Text whose size is not exactly one of
        /// these values gets -1, and no font item is highlighted.
        /// </summary>
        List<float> FontSizeData = new List<float>() { 16, 28, 40 };
        List<ArrowStyle> DimensionStyle = new List<ArrowStyle>() { ArrowStyle.Barb, ArrowStyle.Barb45ToBar, ArrowStyle.Triangle45ToBar };
        List<ArrowStyle> SingleArrowStyle = new List<ArrowStyle>() { ArrowStyle.EquilateralTriangle, ArrowStyle.Barb };       
        /// <summary>
        /// Enum.GetValues returns members ordered by their underlying values, so positions follow
        /// that order for sizes and text locations alike.
        /// </summary>
        List<ShapeSize> SizeData = ((ShapeSize[])Enum.GetValues(typeof(ShapeSize))).ToList();
        List<Dimension.TextLocations> TLData = ((Dimension.TextLocations[])Enum.GetValues(typeof(Dimension.TextLocations))).ToList();

        private CommandManager CommandManager;

        /// <summary>
        /// Index of the highlighted choice, or -1 when the current value is not among the choices
        /// or the shape type does not fit the action.
        /// </summary>
        int _selectedIndex = 0;

        public event EventHandler ItemClicked;


        public IShape Shape { get; set; }

        public EditShapeAction ShapeAction { get; set; }

        public ShapeEditActionAdapter(IShape shape, EditShapeAction action, CommandManager cm)
        {
            Shape = shape;
            ShapeAction = action;
            CommandManager = cm;
            _selectedIndex = GetSelectedIndex();
        }

        public override int ItemCount { get=>GetItemCount(); }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemholder = holder as ItemHolder;

            // For the combined action, _selectedIndex only covers the arrow-style group. In the
            // text-location group it is replaced by the location's index plus the style count. For
            // example, TLData index 1 gives 1 + 3 = 4, which highlights position 4. If the
            // location is not found, -1 + 3 = 2 falls in the style range and so matches no
            // location item.
            int selectPosition = _selectedIndex;

            if (EditShapeAction.ChangeArrowStyleAndTextLocation == ShapeAction)
            {
                var shape = Shape;

                if (shape is Dimension d &&  position>=this.DimensionStyle.Count)
                {
                    selectPosition = TLData.FindIndex(dtl => dtl == d.TextLocation) + DimensionStyle.Count;
                }
            }

            if (selectPosition == position)
            {
                itemholder.Image.SetColorFilter(Android.Graphics.Color.White);
                itemholder.Image.SetBackgroundResource(Resource.Drawable.round_button_select);
            }
            else
            {
                var dColor = new Android.Graphics.Color(itemholder.Image.Context.GetColor(Resource.Color.tool_button_color));
                itemholder.Image.SetColorFilter(new Android.Graphics.Color((int)dColor));
                itemholder.Image.SetBackgroundResource(Resource.Drawable.round_button_unselect);
            }

            itemholder.Image.SetScaleType(ImageView.ScaleType.FitXy);
            // A null bitmap clears the image, which is what actions without choices produce.
            itemholder.Image.SetImageBitmap(GetBitmap(position));
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var holder = ItemHolder.Create(parent);

            holder.ItemView.Click += (s, e) => {
                ItemClick(holder.BindingAdapterPosition);
            };

            return holder;
        }

        private Bitmap GetBitmap(int pos)
        {
            var shape = GetDrawShape(pos);

            if (shape != null)
            {
                return ShapeHelper.GetBitmap(shape, true);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Turns a position into the preview shape for the current action. pos must lie within the
        /// list that action uses. Actions with no choice list return null.
        /// </summary>
        private IShape GetDrawShape(int pos)
        {
            IShape shape = null;

            switch (this.ShapeAction)
            {
                case EditShapeAction.ChangeSize:
                    shape = ShapeHelper.GetShape(SizeData[pos]);
                    break;
                case EditShapeAction.ChangeSingleArrowStyle:
                    shape = ShapeHelper.GetSingleArrowShape(this.SingleArrowStyle[pos]);
                    break;
                case EditShapeAction.ChangeFontSize:
                    shape = ShapeHelper.GetShape(FontSizeData[pos]);
                    break;
                case EditShapeAction.ChangeArrowStyleAndTextLocation:
                    if (pos< DimensionStyle.Count)
                    {
                        shape = ShapeHelper.GetDoubleArrowShape(DimensionStyle[pos]);
                    }
                    else
                    {
                        // Locations come after the three styles, so position 4 maps to TLData[1].
                        shape = ShapeHelper.GetShape(TLData[pos- DimensionStyle.Count]);
                    }
                    break;
            }

            return shape;
        }

        /// <summary>
        /// ItemClicked fires even when HandleCommand returns early because the value did not
        /// change, so the listener is notified on every click, with null event args.
        /// </summary>
        private void ItemClick(int pos)
        {
            HandleCommand(pos);

            ItemClicked?.Invoke(this, null);
        }

        /// <summary>
        /// Each branch checks that the shape has the type the action needs, and does nothing when
        /// the picked value equals the current one. Otherwise it builds a command from the target,
        /// the new value, the old value and a setter lambda, so CommandManager can apply and
        /// reverse it.
        /// </summary>
        void HandleCommand(int pos)
        {
            if (this.ShapeAction == EditShapeAction.ChangeArrowStyleAndTextLocation) {
                if (this.Shape is Dimension d) {
                    if (pos < DimensionStyle.Count) {
                        var style = DimensionStyle[pos];
                        if (d.Arrow.ArrowStyle == style)
                            return;

                        var cmd = Command.Create<Arrow, ArrowStyle>(d.Arrow,style, d.Arrow.ArrowStyle, (o, s) => {
                            o.ArrowStyle = s;
                        });

                        this.CommandManager.Execute(cmd);
                    }
                    else {
                        var tl = TLData[pos - DimensionStyle.Count];
                        if (d.TextLocation == tl)
                            return;

                        var cmd = Command.Create<Dimension, Dimension.TextLocations>(d, tl, d.TextLocation, (o, l) => {
                            o.TextLocation = l;
                        });

                        this.CommandManager.Execute(cmd);
                    }
                }
            }
            else if (this.ShapeAction == EditShapeAction.ChangeFontSize)
            {
                if (this.Shape is Text t) {
                    var size = FontSizeData[pos];
                  
                    // Font sizes are floats, so equality is tested with a tolerance instead of ==.
                    if (Math.Abs(t.FontSize - size) < 0.000000001)
                        return;

                    var cmd = Command.Create<Text, float>(t, size, t.FontSize, (o, v) => {
                        o.FontSize = v;
                    });

                    this.CommandManager.Execute(cmd);
                }
            }
            else if (this.ShapeAction == EditShapeAction.ChangeSingleArrowStyle) {
                if (this.Shape is IArrow arrow) {
                    var style = SingleArrowStyle[pos];
                    if (arrow.ArrowStyle == style)
                        return;

                    var cmd = Command.Create<IArrow, ArrowStyle>(arrow, style, arrow.ArrowStyle, (o, v) => {
                        o.ArrowStyle = v;
                    });

                    this.CommandManager.Execute(cmd);
                }
            }
            else if (this.ShapeAction == EditShapeAction.ChangeSize)
            {
                if (this.Shape is IStroke stroke) {
                    // The ShapeSize choice is converted to a stroke width before comparing,
                    // because the shape stores a width, not a size.
                    var width = SketchEnviroments.GetStrokeWidth(SizeData[pos]);
                    if (Math.Abs(stroke.StrokeWidth - width) < 0.000000001)
                        return;

                    var cmd = Command.Create<IStroke, float>(stroke, width, stroke.StrokeWidth, (o, f) => {
                        o.StrokeWidth = f;
                    });

                    this.CommandManager.Execute(cmd);
                }
            }
        }

        /// <summary>
        /// Finds where the shape's current value sits in the list for the action, so
        /// OnBindViewHolder can highlight it.
        /// </summary>
        int GetSelectedIndex()
        {
            if (this.ShapeAction == EditShapeAction.ChangeArrowStyleAndTextLocation) {
                if (this.Shape is Dimension d) {
                    return DimensionStyle.FindIndex(s => s == d.Arrow.ArrowStyle);
                }
            }
            else if (this.ShapeAction == EditShapeAction.ChangeFontSize)
            {
                if (this.Shape is Text t) {
                    return FontSizeData.FindIndex(s => s == t.FontSize);
                }
            }
            else if (this.ShapeAction == EditShapeAction.ChangeSingleArrowStyle)
            {
                if (this.Shape is IArrow arrow) {
                    return SingleArrowStyle.FindIndex(s => s == arrow.ArrowStyle);
                }
            }
            else if (this.ShapeAction == EditShapeAction.ChangeSize)
            {
                if (this.Shape is IStroke stroke) {
                    // The stroke width is mapped back to a ShapeSize first, because SizeData holds
                    // sizes rather than widths.
                    var width = SketchEnviroments.GetShapeSize(stroke.StrokeWidth);
                    return SizeData.FindIndex(s => width == s);
                }
            }

            return -1;
        }

        /// <summary>
        /// The combined action shows both lists back to back, for example 3 arrow styles plus every
        /// TextLocations member. Actions without a list give an empty view.
        /// </summary>
        int GetItemCount()
        {
            if (ShapeAction == EditShapeAction.ChangeArrowStyleAndTextLocation)
            {
                return DimensionStyle.Count + TLData.Count;
            }
            else if (ShapeAction == EditShapeAction.ChangeFontSize)
            {
                return FontSizeData.Count;
            }
            else if (ShapeAction == EditShapeAction.ChangeSingleArrowStyle)
            {
                return SingleArrowStyle.Count;
            }
            else if (ShapeAction == EditShapeAction.ChangeSize)
            {
                return SizeData.Count;
            }

            return 0;
        }
    }
}
