/*
 * Lists stored taxes and returns the one the user taps to the caller as two intent extras, a name
 * and a rate. The adapter reports row taps and per-row menu taps. The options menu adds taxes, and
 * the row menu edits or removes them, with every change going through the view model. The add and
 * edit dialogs share one form fragment, and each sets the view model's edit item before opening
 * it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json.Linq;
using Gartatec.Droid.App;
using Gartatec.Droid.App.BaseRecyclerView;
using Gartatec.Droid.Utils;
using Gartatec.Fep.App.DiagramInfo.Tags;
using Gartatec.Fep.App.Taxes;
using Gartatec.Fep.FepModel;
using Gartatec.Measurement;
using Android.Views;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Widget;

namespace Gartatec.Fep.App
{
    [Activity(Label = "@string/taxes_activity", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class TaxesActivity : BaseRecyclerViewActivity<TaxData>
    {
        /// <summary>
        /// Rebuilds a TaxData from the extras written by SelectTax. A missing rate reads as 0, and
        /// a new object is returned even without a name extra, so the result is never null.
        /// </summary>
        public static TaxData GetSelectedTax(Intent data)
        {
            var name = data.GetStringExtra(NAME_KEY);
            var rate = data.GetDoubleExtra(RATE_KEY, 0);

            return new TaxData
            {
                TaxName = name,
                TaxRate = new PrecisionDouble(rate)
            };
        }

        protected override RecyclerViewModel<TaxData> CreateViewModel()
        {
            return TaxesViewModel.CreateViewModel(this);
        }

        protected override RecyclerViewAdapter<TaxData> CreateAdapter()
        {
            var adpater = new TaxesRecyclerViewAdapter();

            adpater.ItemClicked += (s, e) =>
            {
                SelectTax(e.Position);
            };

            adpater.ItemMenuClicked += (s, e) =>
            {
                // The sender is the tapped menu view, which anchors the popup.
                ShowItemMenu(s as View, e.Position);
            };

            return adpater;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.taxes_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The base handler still runs after the add dialog is opened.
            if (item.ItemId == Resource.Id.item_add)
            {
                ShowAddTaxDialog();
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Extra keys shared by SelectTax and GetSelectedTax, which must agree for the picked tax
        /// to round-trip.
        /// </summary>
        private const string NAME_KEY = "name", RATE_KEY = "rate";

        private void SelectTax(int position)
        {
            var tax = Adapter.GetItem(position);

            var intent = new Intent();
            intent.PutExtra(NAME_KEY, tax.TaxName);
            // A tax without a rate is sent as 0.
            intent.PutExtra(RATE_KEY, tax.TaxRate?.Value ?? 0);

            // Finishing with OK delivers this intent to PickTaxesContract.ParseResult.
            SetResult(Result.Ok, intent);
            Finish();
        }

        private void ShowAddTaxDialog()
        {
            // Clears any edit item left by an earlier edit before the form opens.
            ViewModel.SetEditItem(null);

            TaxesFormDialogFragment.Create(this, d =>
            {
                // The form's data context becomes a new item, and this callback dismisses the
                // dialog itself.
                ViewModel.AddItem(d.DataContext);
                d.Dismiss();
            }).Show(SupportFragmentManager, string.Empty);
        }

        private void ShowEditTaxDialog(int position)
        {
            var tax = Adapter.GetItem(position);

            // The tapped tax becomes the edit item before the shared form opens.
            ViewModel.SetEditItem(tax);

            TaxesFormDialogFragment.Create(this, d =>
            {
                // Replaces the item at the position captured when editing began with the edited
                // data.
                ViewModel.UpdateTax(position, d.DataContext);
                d.Dismiss();
            }).Show(SupportFragmentManager, string.Empty);
        }

        private void ShowItemMenu(View view, int position)
        {
            var popup = new PopupMenu(this, view);
            popup.Inflate(Resource.Menu.taxes_item_menu);
            popup.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.menu_remove:
                        {
                            // The row is looked up at click time using the position captured when
                            // the menu was opened.
                            var tax = Adapter.GetItem(position);
                            ViewModel.RemoveItem(tax);
                        }
                        break;
                    case Resource.Id.menu_edit:
                        {
                            ShowEditTaxDialog(position);
                        }
                        break;
                }
            };
            popup.Show();
        }
    }

    
}
