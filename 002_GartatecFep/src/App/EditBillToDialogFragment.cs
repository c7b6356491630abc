/*
 * A predefined-text dialog for the bill-to field: it saves texts to BillToListActivity's list and
 * picks them from that list.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep;
using Resource = M2.Resource;

namespace  Gartatec.Fep.App
{
    /// <summary>
    /// The dialog's data: the edited text and whether to add it to the saved list.
    /// </summary>
    public class EditPredefineTextEntity
    {
        public string PredefineText { get; set; }
        public bool SaveToList { get; set; }
    }

    public class EditBillToDialogFragment : EditPredefineTextDialogFragment
    {
        public static EditBillToDialogFragment Create(FragmentActivity fa, Action<DetailItemsDialogFragment<EditPredefineTextEntity>> okAction, string title, string predefineText, bool saveToList)
        {
            var fragment = new EditBillToDialogFragment();
            fragment.SetData(title, predefineText, saveToList);
            fragment.SetActions(fa, okAction, null);
            return fragment;
        }

        protected override void SavePredefineText(string text)
        {
            Gartatec.ValvoLio.App.BillToListActivity.AddPredefineText(text);
        }

        protected override void SelectFromList(BaseDetailItem item)
        {
            // The picker opens on BillToListActivity's texts with the current text passed in, and
            // it is started through the item, which receives the result.
            var intent = Gartatec.ValvoLio.App.PredefineTextsActivity.CreateIntent(Context, typeof(Gartatec.ValvoLio.App.BillToListActivity), DataContext.PredefineText);
            item.StartActivityForResult(intent);
        }
    }
}
