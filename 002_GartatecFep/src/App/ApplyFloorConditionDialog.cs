/*
 * Lets the user copy one room's HTML data onto other rooms picked from a multi-select list.
 * CreateData collects every room of every layer except the source shape, and the base dialog shows
 * that list. LabelDecoration asks GetGroupLabel for each row's layer name. The confirm button runs
 * Apply, which reads the source content once and writes it to each checked room inside one command
 * that is started and then committed on the model's command manager.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.Model;
using System.Collections.Generic;

namespace Gartatec.Fep.App
{
    public class ApplyFloorConditionDialog : AssignListItemDialog<ILabelShape>, LabelDecoration.IDecorationCallback
    {
        /// <summary>
        /// Walks the layers in order and, within each layer, its rooms in order, so rooms appear
        /// grouped by layer; a model with no rooms besides the source gives an empty list.
        /// </summary>
        private static List<ILabelShape> CreateData(IModel model, IShape shape)
        {
            var list = new List<ILabelShape>();
            foreach (var layer in model.Layers)
            {
                foreach (var room in layer.Rooms)
                {
                    // Reference comparison keeps the source room out of its own target list.
                    if (room != shape)
                    {
                        list.Add(room);
                    }
                }
            }

            return list;
        }

        public ApplyFloorConditionDialog(Context context, IModel model, ILabelShape shape) : base(context, CreateData(model, shape))
        {
            this.Title = Context.GetString(Helper.Resource.Span_ApplyCondition);
            SetPositiveButton(Helper.Resource.String_confirm, (a, b) =>
            {
                Apply(model, shape);
            });
            SetNegativeButton(Helper.Resource.String_cancel, (a, b) => { });
        }

        private void Apply(IModel model, ILabelShape shape)
        {
            shape.Model.GetShapeHtmlData(shape, out string content);

            // All writes happen between Start and Commit, so the whole apply is recorded as one
            // command.
            using (model.Model.CommandMgr.Start("", false, "Apply"))
            {
                foreach (var item in GetCheckedItems())
                {
                    // Only rooms receive the content; other checked shape types are skipped.
                    if (item.ShapeType == ShapeType.Room)
                    {
                        item.Model.SetShapeHtmlData(item, content);
                    }
                }

                model.Model.CommandMgr.Commit(false);
            }
        }

        protected override RecyclerView.ItemDecoration GetItemDecoration(Context context)
        {
            return new LabelDecoration(context, this);
        }

        /// <summary>
        /// Called by LabelDecoration for each row; an out-of-range position gives an empty label
        /// instead of an index error.
        /// </summary>
        public string GetGroupLabel(int position)
        {
            if (position < 0 || position >= Data.Count)
            {
                return string.Empty;
            }
            return (Data[position].Parent as ILayer).Name;
        }

        protected override CheckRecyclerViewAdapter<ILabelShape> CreateAdapter()
        {
            var adapter = new TextRecyclerViewAdapter<ILabelShape>();
            // Multi check mode lets several rooms be ticked, and GetCheckedItems in Apply reads
            // them back.
            adapter.CheckType = ItemCheckType.Multi;
            adapter.TitleFunc = (shape) =>
            {
                return shape.Label;
            };
            return adapter;
        }
    }
}
