/*
 * Offers replacement candidates from the current product database rather than the project. It
 * keeps non-addon products of the same assign type as the product being replaced. It drops that
 * product and any the project model reports as conflicting, then sorts the rest with ProductUtils.
 * Rows are grouped by a LabelDecoration with this fragment as its callback, supplying labels
 * through GetGroupLabel.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.ValvoLio;
using Gartatec.Production;
using Gartatec.Utilities;

namespace Gartatec.Fep.App
{
    public class ProductListFragment : BaseReplaceProductFragment, LabelDecoration.IDecorationCallback
    {
        public static ProductListFragment NewInstance(string projectId, IProduct product)
        {
            return new ProductListFragment(projectId, product);
        }

        public ProductListFragment(string projectId, IProduct product) : base(projectId, product)
        {
        }

        protected override RecyclerView.ItemDecoration GetItemDecoration()
        {
            return new LabelDecoration(Activity, this);
        }

        public string GetGroupLabel(int position)
        {
            var product = GetItem(position);
            // A position with no item gets an empty label.
            if (product == null)
                return string.Empty;

            return ProductUtils.GetProductTypeLabel(product, Context);
        }

        protected override List<IProduct> LoadData()
        {
            var data = ProductDatabaseManager.CurrentProductDatabase.Products
                .Where(p => !p.IsAddon && p.AssignType == _product.AssignType && !p.IsSameWith(_product) && !_fepModel.IsConflictWithProject(p))
                .ToList();
            // Sorted in place before the list is returned.
            ProductUtils.SortProduct(data);
            return data;
        }

        protected override bool IsMenuEnable(int position)
        {
            return false;
        }
    }
}
