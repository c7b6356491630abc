/*
 * Tells DiffUtil how an old and a new list of work items line up, so a RecyclerView adapter can
 * apply only the changed rows. The constructor stores references to both lists and the size
 * properties report their counts. Both comparison methods use == on the interface type, which
 * compares object references, so a position counts as the same item only when both lists hold the
 * identical instance.
 */
using AndroidX.RecyclerView.Widget;
using DiffUtil = AndroidX.RecyclerView.Widget.DiffUtil;

namespace Gartatec.Fep.App
{
    using System.Collections.Generic;
    using Gartatec.Fep.FepModel;

    public class QuotationItemDiffCallback : DiffUtil.Callback
    {
        private readonly IList<IFepWorkItem> _oldList;
        private readonly IList<IFepWorkItem> _newList;

        public override int NewListSize
        {
            get
            {
                return _newList.Count;
        }
        }

        public override int OldListSize
        {
            get
            {
                return _oldList.Count;
            }
        }

        public QuotationItemDiffCallback(IList<IFepWorkItem> oldList, IList<IFepWorkItem> newList)
        {
            _oldList = oldList;
            _newList = newList;
        }

        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            IFepWorkItem oldProduct = _oldList[oldItemPosition];
            IFepWorkItem newProduct = _newList[newItemPosition];
            // This is the same reference test as AreItemsTheSame, so once DiffUtil pairs two items
            // it never reports a content change for them.
            return oldProduct == newProduct;
        }

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            IFepWorkItem oldProduct = _oldList[oldItemPosition];
            IFepWorkItem newProduct = _newList[newItemPosition];
            return oldProduct == newProduct;
        }
    }
}
