/*
 * Shared base for the product create and edit dialogs. OnCreate gets the view model from the
 * subclass, and the title and the Done handling then branch on its IsCreate flag. On Done, the
 * edit layout's data becomes the working product, which is then added or saved. Control passes to
 * the base Done handler only when that succeeds; otherwise an error dialog is shown.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Dialogs;
using Gartatec.Production;
using System;

namespace Gartatec.Fep.App
{
    public abstract class BaseEditProductDialogFragment : DetailItemsDialogFragment<IProduct>
    {
        /// <summary>
        /// Set in OnCreate, so Title and DoneButtonClicked must not run before OnCreate.
        /// </summary>
        protected BaseEditProductViewModel _viewModel;
        protected abstract BaseEditProductViewModel CreateViewModel();

        protected override string Title
        {
            get
            {
                if (!_viewModel.IsCreate)
                    return GetString(Resource.String.edit_product);
                return GetString(Resource.String.create_product);
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = CreateViewModel();
        }

        public override void OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Passed on so that activities started from the edit layout can deliver their results
            // to it.
            EditLayout.OnActivityResult(requestCode, resultCode, data);
        }

        protected override void DoneButtonClicked(object sender, EventArgs e)
        {
            // Invalid input keeps the dialog open and writes nothing to the view model.
            if (!EditLayout.Validate())
                return;

            // 點Done的時候，讓 _viewModel.WorkingProduct 是最新的
            _viewModel.WorkingProduct = DataContext = EditLayout.DataContext;

            if (_viewModel.IsCreate)
            {
                if (_viewModel.AddProduct())
                {
                    Droid.Firebase.FirebaseAnalyticsHelper.LogEvent(Droid.Firebase.FirebaseEvent.AddProduct);
                    base.DoneButtonClicked(sender, e);
                }
                else
                {
                    // A false return from AddProduct is reported with the working product's FepID
                    // in the message.
                    var title = GetString(Resource.String.title_error);
                    var message = GetString(Resource.String.title_repeat_FEP_ID, _viewModel.WorkingProduct.FepID);
                    MessageDialogFragment.Create(this, title, message, (d) => d.Dismiss())
                        .Show(ChildFragmentManager, string.Empty);
                }
            }
            else
            {
                if (_viewModel.SaveProduct())
                {
                    Droid.Firebase.FirebaseAnalyticsHelper.LogEvent(Droid.Firebase.FirebaseEvent.UpdateProduct);
                    base.DoneButtonClicked(sender, e);
                }
                else
                {
                    // SaveProduct returns false only when the current database is read-only; an
                    // unchanged product counts as success.
                    var title = GetString(Resource.String.title_error);
                    var message = GetString(Resource.String.message_cannot_save_database);
                    MessageDialogFragment.Create(this, title, message, (d) => d.Dismiss())
                        .Show(ChildFragmentManager, string.Empty);
                }
            }
        }
    }
}
