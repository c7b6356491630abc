/*
 * Holds the grout coverage entries being edited for one volume product and publishes the list and
 * a per-box volume text through LiveData. Setting Product reloads the entries from it. Every add,
 * remove, replace or clear on GroutCoverageItems raises CollectionChanged, which recalculates the
 * text and posts a copy of the list. Changes stay local until SaveData writes the wrapped items
 * back to the product.
 */
using AndroidX.Lifecycle;
using Gartatec.Production;
using System.Collections.ObjectModel;
using System;
using Gartatec.Droid.Lifecycle;
using System.Linq;
using Android.Graphics;

namespace Gartatec.Fep.App
{
    public class GroutCoverageViewModel : ViewModel
    {
        string? _sum;

        IVolumeProduct? _product;
        public IVolumeProduct? Product
        {
            get => _product;
            set 
            { 
                _product = value;
                // Reloads on every assignment, discarding unsaved edits; assigning null keeps the
                // current entries.
                LoadItems();
            }
        }
        public ObservableCollection<GroutCoverageData> GroutCoverageItems { get; private set; }

        /// <summary>
        /// Divisor that turns a stored VolumePerBox into the product's unit: 1000000 for Liter,
        /// 3785410 for USGal, 1000000000 for any other unit. Requires Product.
        /// </summary>
        public double LogicVolumePerUnit
        {
            get
            {
                switch (Product!.Unit)
                {
                    case Production.ProductUnit.Liter:
                        return 1000000;
                    case Production.ProductUnit.USGal:
                        return 3785410;
                    default:
                        return 1000000000;
                }
            }
        }

        public CustomDataMutableLiveData<string> LdSumUpdated = new CustomDataMutableLiveData<string>();
        public CustomDataMutableLiveData<System.Collections.Generic.List<GroutCoverageData>> LdItemsUpdated =
            new CustomDataMutableLiveData<System.Collections.Generic.List<GroutCoverageData>>();

        public GroutCoverageViewModel()
        {
            GroutCoverageItems = new ObservableCollection<GroutCoverageData>();
            // Subscribed before any item is added, so even the initial load publishes;
            // CalculateSum then needs Product set.
            GroutCoverageItems.CollectionChanged += GroutCoverageItems_CollectionChanged;
        }

        public void AddItem()
        {
            var item = new GroutCoverageData(new GroutCoverageItem(), DateTime.UtcNow);
            GroutCoverageItems.Add(item);
        }

        public void SaveData()
        {
            var list = GroutCoverageItems.Select(i => i.Item).ToList();
            _product!.SetGroutCoverageItems(list);
        }

        public void DeleteItem(int position)
        {
            if (IsPositionValid(position))
            {
                GroutCoverageItems.RemoveAt(position);
            }
        }

        public void UpdateItem(GroutCoverageItem item, int position)
        {
            if (IsPositionValid(position))
            {
                var data = new GroutCoverageData(item, DateTime.UtcNow);
                GroutCoverageItems[position] = data;
            }
        }

        public void Duplicate(int position)
        {
            if (IsPositionValid(position))
            {
                // The copy goes to the end of the list, not next to the original, with a new
                // timestamp.
                var data = new GroutCoverageData(GroutCoverageItems[position].Item, DateTime.UtcNow);
                GroutCoverageItems.Add(data);
            }
        }

        bool IsPositionValid(int position)
        {
            // With an out-of-range position, DeleteItem, UpdateItem and Duplicate do nothing.
            return position >= 0 && position < GroutCoverageItems.Count;
        }

        void GroutCoverageItems_CollectionChanged(object? sender, EventArgs e)
        {
            CalculateSum();
            NotifyItemsChanged();
        }

        void LoadItems()
        {
            if (_product is null)
                return;
            // Clear and each Add raise CollectionChanged separately, so loading n items
            // recalculates and posts n + 1 times.
            GroutCoverageItems.Clear();
            foreach (var item in _product.GroutCoverageItems)
            {
                var d = new GroutCoverageData(item, DateTime.UtcNow);
                GroutCoverageItems.Add(d);
            }
        }

        void CalculateSum()
        {
            var sum = 0d;
            if (GroutCoverageItems.Count > 0)
            {
                // This is the mean per entry, not a total: entries of 3000000 and 1000000 with
                // Liter give 4000000 / 1000000 / 2 = 2.000.
                sum = GroutCoverageItems.Sum(i => i.Item.VolumePerBox!.Value) / LogicVolumePerUnit / GroutCoverageItems.Count;
            }

            var boxName = Product!.BoxName!;
            _sum = $"{GetPerBoxName(Product.Unit, boxName)}: {sum:F3}";
            LdSumUpdated.PostValue(_sum);
        }

        string GetPerBoxName(ProductUnit productUnit, string boxName)
        {
            return ProductHelper.UnitToString(productUnit) + "/" + boxName;
        }

        void NotifyItemsChanged()
        {
            // Posts a new List copy each time so the ListAdapter receives a distinct list to diff.
            LdItemsUpdated?.PostValue(GroutCoverageItems.ToList());
        }
    }
}
