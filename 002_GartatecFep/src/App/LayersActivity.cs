/*
 * Shows the layers of the project whose id arrives in the launching intent, and lets the user add,
 * edit, delete or pick a layer. OnCreate builds the list and routes row and row-menu clicks to the
 * handlers here. InitParameters creates the view model and resubmits its layer list to the adapter
 * whenever the observed live data changes. Every change goes through the view model; adds and
 * deletes also log an analytics event. Picking a layer closes the screen with an OK result.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.App.Layers;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio;
using Gartatec.ValvoLio.Models;
using Gartatec.ValvoLio.ShapeDetails.LayerDetails;
using Gartatec.ValvoLio.Setting;
using System;

namespace Gartatec.Fep.App
{
    [Activity(Label = "@string/layers",
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LayersActivity : BaseActivity
    {
        /// <summary>
        /// Extra key written by CreateIntent and read back in InitParameters, so both must use this
        /// same constant.
        /// </summary>
        const string PROJECT_ID_KEY = "project_id";

        LayersAdapter _adapter;
        LayersViewModel _viewModel;

        /// <summary>
        /// Callers launch the screen with this intent; without the extra, GetStringExtra yields
        /// null for the view model.
        /// </summary>
        public static Intent CreateIntent(Context context, string projectId)
        {
            return new Intent(context, typeof(LayersActivity))
                .PutExtra(PROJECT_ID_KEY, projectId);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.LayersListLayout);

            // Add Layer
            FindViewById(Resource.Id.layers_new).Click += (a, b) => AddLayer();

            var recyclerView = FindViewById<RecyclerView>(Resource.Id.layers_list);
            var layoutManager = new LinearLayoutManager(this);
            recyclerView.SetLayoutManager(layoutManager);
            recyclerView.AddItemDecoration(new DividerItemDecoration(this, DividerItemDecoration.Vertical));
            // Both callbacks receive the clicked row's adapter position, which the handlers below
            // pass on as an index into the view model's layers.
            _adapter = new LayersAdapter
            {
                OnItemClicked = (v, i) => SelectLayer(i),
                OnMenuClicked = (v, i) => ShowItemMenu(v, i)
            };
            recyclerView.SetAdapter(_adapter);
        }

        protected override void InitParameters()
        {
            base.InitParameters();

            string extraProjectId = Intent.GetStringExtra(PROJECT_ID_KEY);
            _viewModel = LayersViewModel.Create(this, extraProjectId);

            // The emitted value is ignored; the adapter is always given the view model's current
            // Layers list instead.
            _viewModel.LdLayers.Observe(this, new CustomObserver(v => _adapter.SubmitList(_viewModel.Layers)));
        }


        /// <summary>
        /// The selection is recorded before Finish, which sets the result the caller sees.
        /// </summary>
        void SelectLayer(int position)
        {
            _viewModel.SelectLayer(position);
            Finish();
        }

        void ShowItemMenu(Android.Views.View view, int position)
        {
            var menu = new PopupMenu(this, view);
            // The position is captured when the menu opens; menu ids other than delete and edit do
            // nothing.
            menu.MenuItemClick += (s, e) =>
            {
                if(e.Item.ItemId == Resource.Id.delete)
                {
                    ConfirmToRemoveLayer(position);
                }
                else if(e.Item.ItemId == Resource.Id.edit)
                {
                    EditLayer(position);
                }
            };
            menu.Inflate(Resource.Menu.menu_list_layer);
            menu.Show();

            // Can't delete if there is only one layer.
            menu.Menu.FindItem(Resource.Id.delete).SetVisible(_viewModel.LayerCount > 1);
        }

        void ConfirmToRemoveLayer(int index)
        {
            // Confirm to remove layer
            string title = GetString(Resource.String.warning);
            string message = GetString(Resource.String.delete_this_layer);
            var dialog = MessageDialogFragment.Create(this,
                title,
                message,
                d =>
                {
                    d.Dismiss();
                    // RemoveLayer runs only from the confirm button's callback, so cancelling the
                    // dialog keeps the layer.
                    RemoveLayer(index);
                }, showCancelButton: true);

            dialog.Show(SupportFragmentManager, string.Empty);
        }

        void RemoveLayer(int index)
        {
            _viewModel.RemoveLayer(index);

            // Log Analytics.
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(
                FirebaseEvent.DeleteDiagramObject,
                FirebaseContent.Layer,
                FirebaseMethod.MenuButton);
        }

        void EditLayer(int index)
        {
            var layer = _viewModel.GetLayer(index);

            // The dialog edits this detail object, not the layer itself; UpdateLayer copies it
            // over only when the dialog's confirm callback fires.
            var layerDetail = new LayerDetailData(layer);

            var dialog = LayerDetailsDialogFragment
                .Create(this, layerDetail, d =>
                {
                    _viewModel.UpdateLayer(layer, layerDetail);

                    d.Dismiss();
                });

            dialog.Show(SupportFragmentManager, string.Empty);
        }

        void AddLayer()
        {
            string name = GetString(Resource.String.defaultLayerName);
            // The model turns the localized base name into a default for the new layer, shown as
            // the dialog's initial text; DoAddLayer then receives whatever text the user confirms.
            var defName = _viewModel.FepModel.GetDefaultLayerName(name);
            NotificationHelper.ShowEditTextDialog(this, GetString(Resource.String.add_layer), 
                DoAddLayer, defName);
        }

        void DoAddLayer(string name)
        {
            _viewModel.AddLayer(name);

            // Log Analytics.
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(
                FirebaseEvent.AddDiagramObject,
                FirebaseContent.Layer,
                FirebaseMethod.MenuButton);
        }

        public override void Finish()
        {
            // On tablets the selected layer in the shared model context is cleared before closing.
            if (Setting.IsPad())
                _viewModel.ModelContext.SelectedLayer.Clear();

            // The result intent carries no extras; the caller only gets the OK code.
            Intent returnIntent = new Intent();
            SetResult(Result.Ok, returnIntent);
            base.Finish();
        }
    }
    
}
