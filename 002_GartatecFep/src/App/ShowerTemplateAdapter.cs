/*
 * Builds and shows the list of shower templates. LoadShowerShapes fills the template manager when
 * needed and groups its shapes in a fixed order: rooms, four curb entries, niches, benches, then
 * everything else, each with a localized title. GetItemViewType sends the curb entries, which are
 * the only ones with a CurbSide above zero, to a curb holder with a built-in icon and caption.
 * Every other entry goes to a template holder that shows the shape with its label and size. On
 * tablets both holders resize their shape view to ShapeViewWidth by ShapeViewHeight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Model;
using Gartatec.Fep.Projects;
using Gartatec.Fep.Templates;
using Gartatec.Fep.Widget;
using Gartatec.GeometryLib;
using Gartatec.Geometries;
using Gartatec.Measurement;

namespace Gartatec.Fep.App
{
    public class ShowerTemplateAdapter : RecyclerViewAdapter<GroupInfo>
    {
        /// <summary>
        /// The two sizes below are read only when IsPad is true; on phones the shape views keep
        /// their layout sizes.
        /// </summary>
        public bool IsPad { get; set; }
        public int ShapeViewWidth { get; set; }
        public int ShapeViewHeight { get; set; }

        public List<GroupInfo> LoadShowerShapes(TemplateManager _templateManager)
        {
            // Templates are loaded only when the manager has none yet, so repeated calls reuse the
            // filled list.
            if (_templateManager.Shapes == null || _templateManager.Shapes.Count == 0)
            {
                _templateManager.FillShapes(_templateManager.Load());
            }
            List<IShape> list = _templateManager.Shapes.ToList();
            List<GroupInfo> groups = new List<GroupInfo>();
            var rooms = list.Where(s => s is IRoom).ToArray();
            foreach (var item in rooms)
            {
                groups.Add(new GroupInfo { Title = StringUtils.GetString(Resource.String.Room), Shape = item });
            }
            // Curb entries carry no shape, only a side count from 1 to 4 that the curb holder maps
            // to its icon and caption.
            groups.Add(new GroupInfo { Title = StringUtils.GetString(Resource.String.CurbText), CurbSide = 1 });
            groups.Add(new GroupInfo { Title = StringUtils.GetString(Resource.String.CurbText), CurbSide = 2 });
            groups.Add(new GroupInfo { Title = StringUtils.GetString(Resource.String.CurbText), CurbSide = 3 });
            groups.Add(new GroupInfo { Title = StringUtils.GetString(Resource.String.CurbText), CurbSide = 4 });
            // Niches and benches are matched by label prefix, case-sensitively, and only among
            // shapes that implement ILabelShape.
            var niches = list.Except(rooms).OfType<ILabelShape>().Where(s => s.Label.StartsWith("Niche")).ToArray();
            foreach (var item in niches)
            {
                groups.Add(new GroupInfo { Title = StringUtils.GetString(Resource.String.niche), Shape = item });
            }
            var benches = list.Except(rooms).OfType<ILabelShape>().Where(s => s.Label.StartsWith("Corner Seat") || s.Label.StartsWith("Floating Bench") || s.Label.StartsWith("Standard Bench")).ToArray();
            foreach (var item in benches)
            {
                groups.Add(new GroupInfo { Title = StringUtils.GetString(Resource.String.bench), Shape = item });
            }

            // Anything that is not a room, niche or bench goes under Other, including shapes
            // without a label. Except also drops repeated entries, so a shape listed twice appears
            // once.
            foreach (var item in list.Except(rooms).Except(niches).Except(benches).ToArray())
            {
                groups.Add(new GroupInfo { Title = StringUtils.GetString(Resource.String.other), Shape = item });
            }
            return groups;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = GetItem(position);
            if(holder is CurbViewHolder curbViewHolder)
            {
                // Curb entries have no menu, so the menu button is hidden.
                curbViewHolder.ImageButton.Visibility = ViewStates.Gone;
                curbViewHolder.SetData(item.CurbSide);

                if(this.IsPad)
                {
                    curbViewHolder.ShapeView.LayoutParameters.Width = ShapeViewWidth;
                    curbViewHolder.ShapeView.LayoutParameters.Height = ShapeViewHeight;
                }
            }
            else if (holder is TemplateViewHolder viewHolder)
            {
                // Only label shapes are drawn and captioned here.
                if (item.Shape is ILabelShape labelShape)
                {
                    viewHolder.ShapeView.Shape = labelShape;
                    viewHolder.TextView.Text = GetShapeName(labelShape);
                    if (this.IsPad)
                    {
                        viewHolder.ShapeView.LayoutParameters.Width = ShapeViewWidth;
                        viewHolder.ShapeView.LayoutParameters.Height = ShapeViewHeight;
                    }
                }
            }
        }

        private string GetShapeName(ILabelShape shape)
        {
            string name = shape.Label;

            //Dimension
            name += "\n" + GetDimension(shape);
            return name;
        }
        private  string GetDimension(IShape shape)
        {
            if (!(shape is IPrism prism))
                return null;

            // A three-sided floor is sized by its two perpendicular edges. For example, legs of 36
            // and 48 give the two lengths joined by " x ", while two equal legs give a single
            // length.
            if (prism.Floor.GeoRegion.Lines.Count == 3)
            {
                var plumbLines = GetPlumbLines(prism);
                if (plumbLines != null)
                {
                    Line2dObj line1 = plumbLines.Item1;
                    Line2dObj line2 = plumbLines.Item2;
                    PrecisionDouble l1 = new PrecisionDouble(line1.Length);
                    PrecisionDouble l2 = new PrecisionDouble(line2.Length);
                    if(l1== l2)
                        return Measure.LengthToString(l1) ?? "";
                    else
                        return Measure.LengthToString(l1) + " x " + Measure.LengthToString(l2);
                }
            }
            else if (PolygonHelper.IsRectangle(prism.Floor.GeoRegion))
            {
                return Measure.LengthToString(prism.Floor.GeoRegion.Lines[0].Length) + " x " + Measure.LengthToString(prism.Floor.GeoRegion.Lines[1].Length);
            }

            // Other shapes, and three-sided floors with no right angle, get no size.
            return null;   
        }
        private Tuple<Line2dObj, Line2dObj> GetPlumbLines(IPrism prism )
        {
            // Pairs are tried in the order 1-2, 1-3, 2-3, and the first perpendicular pair is
            // returned; null means no two edges are perpendicular.
            var line1 = prism.Floor.GeoRegion.Lines[0];
            var line2 = prism.Floor.GeoRegion.Lines[1];
            var line3 = prism.Floor.GeoRegion.Lines[2];
            if (LineHelper.IsTwoLinePlumb(line1, line2))
            {
                return new Tuple<Line2dObj, Line2dObj>(line1, line2);
            }
            else if (LineHelper.IsTwoLinePlumb(line1, line3))
            {
                return new Tuple<Line2dObj, Line2dObj>(line1, line3);
            }
            else if (LineHelper.IsTwoLinePlumb(line2, line3))
            {
                return new Tuple<Line2dObj, Line2dObj>(line2, line3);
            }
            return null;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // View type 0 is the curb row and any other type is the template row, matching
            // GetItemViewType.
            if (viewType == 0)
            {
                return new CurbViewHolder(parent, this);
            }
            return new TemplateViewHolder(parent, this);
        }

        public override int GetItemViewType(int position)
        {
            if (GetItem(position).CurbSide > 0)
            {
                return 0;
            }
            return 1;
        }

        private class CurbViewHolder : BaseViewHolder
        {
            public ImageView ShapeView { get; set; }

            public TextView TextView { get; set; }

            public ImageButton ImageButton { get; set; }

            public CurbViewHolder(ViewGroup itemView, IItemViewActionCallback callback) : base(CreateView(itemView), callback)
            {
                ShapeView = ItemView.FindViewById<ImageView>(Resource.Id.template_view);
                TextView = ItemView.FindViewById<TextView>(Resource.Id.template_name_text);
                ImageButton = ItemView.FindViewById<ImageButton>(Resource.Id.menu);
                ImageButton.Click += (s, e) =>
                {
                    // The position is checked on every tap because a holder that is being removed
                    // or is not yet bound can report an invalid adapter position.
                    if (IsPositionValid(BindingAdapterPosition))
                        callback.OnMenuClick(this, ImageButton, BindingAdapterPosition);
                };
            }

            private static View CreateView(ViewGroup parent)
            {
                return CreateView(parent, Resource.Layout.room_template_item1);
            }

            public void SetData(ushort side)
            {
                ShapeView.SetImageResource(GetResId(side));
                TextView.Text = GetTextName(side);
            }
            private string GetTextName(ushort side)
            {
                // Side counts outside 1 to 4 give an empty caption.
                switch (side)
                {
                    case 1:
                        return "Curb";
                    case 2:
                        return "2 Sided Curbs";
                    case 3:
                        return "3 Sided Curbs";
                    case 4:
                        return "Closed Curbs";
                    default:
                        return string.Empty;
                }

            }
            private int GetResId(ushort side)
            {
                // Outside 1 to 4 the resource id is 0, which names no drawable.
                switch (side)
                {
                    case 1:
                        return Resource.Drawable.ComponentBoundaryCurb;
                    case 2:
                        return Resource.Drawable.iconWallTwoSidesDrawable;
                    case 3:
                        return Resource.Drawable.icon_template_curb_three_wall;
                    case 4:
                        return Resource.Drawable.label_icon_closed_curbs;
                    default:
                        return 0;
                }

            }
        }

    }
}
