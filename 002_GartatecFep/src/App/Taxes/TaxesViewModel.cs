/*
 * Backs the editable tax list with FepShapeSettings.GeneralSetting.TaxDatas. Each add, remove or
 * update first changes the settings list, then saves the whole settings object to the cloud
 * profile under "fepModel". Only after that does the base class update its own list, which
 * LoadData filled with a separate copy. The diff callback tells RecyclerView which rows changed.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App.BaseRecyclerView;
using Gartatec.Fep.FepModel;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.App.Taxes
{
    public class TaxesViewModel : RecyclerViewModel<TaxData>
    {
        public static TaxesViewModel CreateViewModel(AndroidX.Lifecycle.IViewModelStoreOwner owner)
        {
            // Uses the default factory, which relies on the implicit parameterless constructor.
            return new AndroidX.Lifecycle.ViewModelProvider(owner).Get(Java.Lang.Class.FromType(typeof(TaxesViewModel))) as TaxesViewModel;
        }

        protected override List<TaxData> LoadData()
        {
            return FepShapeSettings.GeneralSetting.TaxDatas.ToList();
        }

        public override void AddItem(TaxData item)
        {
            FepShapeSettings.GeneralSetting.TaxDatas.Add(item);
            SaveGeneralSetting();
            base.AddItem(item);
        }

        public override void RemoveItem(TaxData item)
        {
            FepShapeSettings.GeneralSetting.TaxDatas.Remove(item);
            SaveGeneralSetting();
            base.RemoveItem(item);
        }

        public override void UpdateTax(int position, TaxData tax)
        {
            // Replaces in place: position 2 in [A, B, C, D] gives [A, B, tax, D]. The position
            // must be a valid index into the settings list and must match the displayed order.
            FepShapeSettings.GeneralSetting.TaxDatas.RemoveAt(position);
            FepShapeSettings.GeneralSetting.TaxDatas.Insert(position, tax);
            SaveGeneralSetting();
            base.UpdateTax(position, tax);
        }

        protected override DiffUtil.Callback CreateDiffCallback(List<TaxData> oldList, List<TaxData> newList)
        {
            return new TaxDiffCallback(oldList, newList);
        }

        private void SaveGeneralSetting()
        {
            // Uses the same "fepModel" name that DiagramViewModel.ProfileSynced looks for in
            // setting metadata.
            M2Client.Instance.ProfileMgr.SaveSetting(FepShapeSettings.XmlZipInstance, "fepModel");
        }

        protected override TaxData CopyItem(TaxData item)
        {
            return new TaxData(item);
        }

        protected override TaxData CreateDefaultItem()
        {
            return new TaxData();
        }

        private class TaxDiffCallback : DiffCallback<TaxData>
        {
            public TaxDiffCallback(List<TaxData> oldList, List<TaxData> newList) : base(oldList, newList)
            {
            }

            /// <summary>
            /// Compares only TaxName and TaxRate, so a change to any other field is not reported as
            /// a content change.
            /// </summary>
            protected override bool AreContentsTheSaeme(TaxData oldItem, TaxData newItem)
            {
                if (oldItem.TaxName != newItem.TaxName)
                    return false;
                if (oldItem.TaxRate != newItem.TaxRate)
                    return false;
                return true;
            }

            protected override bool AreItemsTheSame(TaxData oldItem, TaxData newItem)
            {
                return oldItem == newItem;
            }
        }
    }
}
