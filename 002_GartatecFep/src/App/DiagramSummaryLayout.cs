/*
 * Shows a horizontal, one-card-per-page strip of floor-plan layers with a tab indicator, plus an
 * activity and adapter that list worksheets in a grid. DiagramSummaryLayout receives a
 * ModelContext through SetModelContext, which calls Invalidate to reload the layers, scroll to the
 * selected index and size the indicator. When a swipe settles, the scroll listener reads the first
 * child's adapter position and writes it back into SelectedLayerIndex. Card taps travel from the
 * view holder through the callback interface to the adapter's actions, and from there out through
 * the layout's public actions. DashboardOrderListActivity builds a view model from the project id
 * in its intent and lists that model's worksheets in reverse order. It opens a report for a tapped
 * worksheet, confirms deletions, and adds worksheets from a popup menu and dialog, setting an Ok
 * result whenever it changes the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;

using Gartatec.Droid.Utils;
using Gartatec.Droid.Views;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Model;
using Gartatec.Fep.Utils;
using Gartatec.Fep.ViewModels;
using Gartatec.Measurement;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Hosts the layer cards and indicator; the public actions are how the parent hears about taps
    /// and the add button, and each is invoked with ?.Invoke, so leaving any of them unset is
    /// harmless.
    /// </summary>
    public class DiagramSummaryLayout : FrameLayout
    {
        private RecyclerView _recyclerView;
        private FloorPlanRecyclerViewAdapter _floorPlanAdapter;
        private TabIndicatorLayout _tabIndicatorLayout;
        /// <summary>
        /// Null until SetModelContext is called; while null, Invalidate only redraws, and a page
        /// change moves just the indicator.
        /// </summary>
        private ModelContext _modelContext;

        /// <summary>
        /// Receives the add button view itself, so a caller can anchor a popup on it.
        /// </summary>
        public Action<View> OnLayerAddClicked;

        /// <summary>
        /// Gets the adapter position of a plainly tapped card.
        /// </summary>
        public Action<int> OnLayerItemClicked;

        /// <summary>
        /// Raised when a card's title is tapped; gets that card's position.
        /// </summary>
        public Action<int> OnLayerInfoClicked;
        /// <summary>
        /// Raised when a card's 3D view is tapped; gets that card's position.
        /// </summary>
        public Action<int> OnLayer3DViewClicked;

        public DiagramSummaryLayout(Context context)
            : base(context)
        {
            Initialize();
        }

        /// <summary>
        /// Runs once from the constructor: it inflates the layout into this frame (attach is true,
        /// so the returned view is this frame), then wires the adapter, layout manager, scroll
        /// listener, snapping and add button.
        /// </summary>
        private void Initialize()
        {
            var view = LayoutInflater.From(this.Context).Inflate(Resource.Layout.LayerSummaryLayout, this, true);
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recycler_view);

            // The adapter's actions also pass the layer, which is dropped here; the layout
            // forwards only the position.
            _floorPlanAdapter = new FloorPlanRecyclerViewAdapter
            {
                OnLayerEditClicked = (position, l) =>
                {
                    OnLayerInfoClicked?.Invoke(position);
                },
                OnLayer3DClicked = (position, l) =>
                {
                    OnLayer3DViewClicked?.Invoke(position);
                }
            };

            // Plain card taps arrive through the base adapter's ItemClicked event rather than
            // through the callback interface.
            _floorPlanAdapter.ItemClicked += (s, e) =>
            {
                OnLayerItemClicked?.Invoke(e.Position);
            };

            _recyclerView.SetAdapter(_floorPlanAdapter);
            var layoutManager = new LinearLayoutManager(this.Context, LinearLayoutManager.Horizontal, false);
            _recyclerView.SetLayoutManager(layoutManager);
            // Page selection is detected only when scrolling stops; see ScrollListener.
            _recyclerView.AddOnScrollListener(new ScrollListener() { OnPageSelected = OnPageSelected });

            // Snaps each fling or drag to a single card, so the strip behaves as pages.
            new PagerSnapHelper().AttachToRecyclerView(_recyclerView);

            _tabIndicatorLayout = view.FindViewById<TabIndicatorLayout>(Resource.Id.tab_indicator_layout);

            view.FindViewById<View>(Resource.Id.add).Click += (s, e) =>
            {
                OnLayerAddClicked?.Invoke(s as View);
            };
        }

        /// <summary>
        /// Besides the normal redraw, rebuilds the cards from the model on every call. For example,
        /// with 3 layers and SelectedLayerIndex 1, it binds three cards, jumps to the second, sets
        /// three tabs and highlights the second.
        /// </summary>
        public override void Invalidate()
        {
            base.Invalidate();

            if (_modelContext == null)
                return;

            // ToList takes a snapshot, so later changes to the layers show only after another
            // Invalidate.
            _floorPlanAdapter.Data = _modelContext.Model.Layers.ToList();
            _floorPlanAdapter.NotifyDataSetChanged();
            _recyclerView.ScrollToPosition(_modelContext.SelectedLayerIndex);

            // The tab count is read from LayerCount rather than from the list just bound.
            _tabIndicatorLayout.SetTabCount(_modelContext.LayerCount);
            _tabIndicatorLayout.UpdateIndicator(_modelContext.SelectedLayerIndex);
        }

        /// <summary>
        /// Stores the context and refreshes at once; passing null leaves the cards and indicator as
        /// they were.
        /// </summary>
        public void SetModelContext(ModelContext modelContext)
        {
            _modelContext = modelContext;
            this.Invalidate();
        }

        /// <summary>
        /// Called when scrolling goes idle. It writes the page back into the shared ModelContext so
        /// other users of it see the new selection, and it moves the indicator even when there is
        /// no context.
        /// </summary>
        private void OnPageSelected(int position)
        {
            if (_modelContext != null)
            {
                _modelContext.SelectedLayerIndex = position;
            }
            _tabIndicatorLayout.UpdateIndicator(position);
        }

        /// <summary>
        /// Binds layers to cards and implements the callback interface, so each holder can report
        /// title and 3D taps by position; GetItem resolves the layer at that position.
        /// </summary>
        private class FloorPlanRecyclerViewAdapter : RecyclerViewAdapter<ILayer>, IFloorPlanItemViewCallback
        {
            public Action<int, ILayer> OnLayerEditClicked;
            public Action<int, ILayer> OnLayer3DClicked;

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var context = holder.ItemView.Context;
                var layer = GetItem(position);
                var viewHolder = holder as FloorPlanViewHolder;

                // The thumbnail is requested as a 200 by 200 dp square, converted to pixels
                // through DeviceUtil.Dip2Px.
                var thumbnailSize = DeviceUtil.Dip2Px(context, 200);
                viewHolder.ImageView.SetImageBitmap(layer.GetThumbnail(thumbnailSize, thumbnailSize));
                viewHolder.NameTextView.Text = GetLayerName(layer, position);
                viewHolder.SummaryTextView.Text = GetLayerSummary(context, layer);
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // Passing this as the callback routes the holder's title and 3D clicks to
                // OnEditClicked and OnThreeDClicked.
                return new FloorPlanViewHolder(parent, this);
            }

            /// <summary>
            /// Looks up the layer at the reported position and passes both the position and the
            /// layer to the action.
            /// </summary>
            public void OnEditClicked(int position)
            {
                OnLayerEditClicked?.Invoke(position, GetItem(position));
            }

            public void OnThreeDClicked(int position)
            {
                OnLayer3DClicked?.Invoke(position, GetItem(position));
            }

            /// <summary>
            /// Appends a multiplier when the layer repeats and a page counter when there is more
            /// than one card. For example, "Floor" with Duplication 2 as the second of 3 items
            /// gives "Floor(x2)(2/3)", while a lone layer with Duplication 1 gives just "Floor".
            /// </summary>
            private string GetLayerName(ILayer layer, int position)
            {
                var sb = new System.Text.StringBuilder(layer.Name);
                if (layer.Duplication > 1)
                {
                    sb.Append(String.Format("(x{0})", layer.Duplication));
                }

                if (this.ItemCount > 1)
                {
                    sb.Append(String.Format("({0}/{1})", position + 1, this.ItemCount));
                }

                return sb.ToString();
            }

            /// <summary>
            /// The area sums GetArea over all rooms before formatting; a layer with no rooms yields
            /// a count of 0 and a formatted zero area.
            /// </summary>
            private string GetLayerSummary(Context context, ILayer layer)
            {
                var roomCount = layer.Rooms.Count;
                var area = Measurement.Measure.AreaToString(layer.Rooms.Sum(r => r.GetArea()));

                return context.GetString(Resource.String.room_count_area, roomCount, area);
            }

            private class FloorPlanViewHolder : BaseViewHolder
            {
                public ImageView ImageView { get; private set; }
                public TextView NameTextView { get; private set; }
                public TextView SummaryTextView { get; private set; }
                public View ThreeDView { get; private set; }


                /// <summary>
                /// Looks up the card's views and hooks title and 3D clicks to the callback.
                /// AdapterPosition is read at click time, so a holder reused for another item
                /// reports its current position.
                /// </summary>
                public FloorPlanViewHolder(ViewGroup parent, IFloorPlanItemViewCallback callback)
                : base(CreateView(parent), callback)
                {
                    this.ImageView = ItemView.FindViewById<ImageView>(Resource.Id.image_view);
                    this.NameTextView = ItemView.FindViewById<TextView>(Resource.Id.title);
                    this.SummaryTextView = ItemView.FindViewById<TextView>(Resource.Id.sub_title);
                    this.ThreeDView = ItemView.FindViewById(Resource.Id.three_d_view);

                    NameTextView.Click += (s, e) =>
                    {
                        callback?.OnEditClicked(AdapterPosition);
                    };

                    ThreeDView.Click += (s, e) =>
                    {
                        callback?.OnThreeDClicked(AdapterPosition);
                    };
                }

                /// <summary>
                /// Static because it must produce the inflated card view before the base
                /// constructor runs.
                /// </summary>
                private static View CreateView(ViewGroup parent)
                {
                    return CreateView(parent, Resource.Layout.LayerDiagramItem);
                }
            }
        }

        /// <summary>
        /// Reports a page only once scrolling reaches idle, not on each drag or settling step.
        /// </summary>
        private class ScrollListener : RecyclerView.OnScrollListener
        {
            public Action<int> OnPageSelected
            {
                get; set;
            }

            public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
                base.OnScrollStateChanged(recyclerView, newState);
                if (newState == RecyclerView.ScrollStateIdle)
                {
                    var position = recyclerView.GetCurrentPosition();
                    OnPageSelected?.Invoke(position);
                }
            }          
        }

        /// <summary>
        /// Extends the base item callback with the title and 3D actions, so view holders depend
        /// only on this interface and not on the adapter type.
        /// </summary>
        private interface IFloorPlanItemViewCallback : IItemViewActionCallback
        {
            void OnEditClicked(int position);

            void OnThreeDClicked(int position);
        }
    }

    public static class RecyclerViewHelper
    {
        /// <summary>
        /// Returns the adapter position of the first attached child, or 0 when the RecyclerView has
        /// no children, such as when the list is empty.
        /// </summary>
        public static int GetCurrentPosition(this RecyclerView recyclerView)
        {
            var view = recyclerView.GetChildAt(0);
            if (view == null)
                return 0;

            return ((RecyclerView.LayoutParams)view.LayoutParameters).ViewAdapterPosition;
        }
    }

    /// <summary>
    /// Because orientation and screen size changes are declared here, rotation calls
    /// OnConfigurationChanged instead of recreating the activity; that is where the grid span is
    /// updated.
    /// </summary>
    [Activity(Label = "@string/diagram_info_orders", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class DashboardOrderListActivity : Droid.App.RecyclerViewActivity<FepModel.IFepWorkSheet>
    {
        /// <summary>
        /// Intent extra key shared by CreateIntent and InitParameters.
        /// </summary>
        private const string PROJECT_ID_KEY = "project_id";
        /// <summary>
        /// Request code for the report screen; OnActivityResult reloads the list only for this code
        /// and only with an Ok result.
        /// </summary>
        private const int PREVIEW_REQUEST_CODE = 1;

        private GridLayoutManager _gridLayoutManager;
        private DiagramFormAdapter _adapter;
        private ViewModels.BaseDiagramViewModel _viewModel;

        public static Intent CreateIntent(Context context, string projectId)
        {
            var intent = new Intent(context, typeof(DashboardOrderListActivity));
            intent.PutExtra(PROJECT_ID_KEY, projectId);

            return intent;
        }

        /// <summary>
        /// Reads the project id that CreateIntent stored and builds the view model that loading,
        /// adding and deleting all use.
        /// </summary>
        protected override void InitParameters()
        {
            base.InitParameters();

            var projectId = this.Intent.GetStringExtra(PROJECT_ID_KEY);
            _viewModel = ViewModels.BaseDiagramViewModel.CreateViewModel(this, projectId);
        }

        /// <summary>
        /// The grid manager is kept so that a configuration change can update its span count.
        /// </summary>
        protected override RecyclerView.LayoutManager CreateLayoutManager()
        {
            _gridLayoutManager = new GridLayoutManager(this, GetGridSpanCount());
            return _gridLayoutManager;
        }

        /// <summary>
        /// Phones get 2 columns in portrait and 3 in landscape; devices that DeviceUtil.IsPad
        /// reports as pads get 3 and 4.
        /// </summary>
        private int GetGridSpanCount()
        {
            var isPad = DeviceUtil.IsPad(this);
            var isPortrait = this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait;

            if (isPortrait)
            {
                return isPad ? 3 : 2;
            }
            else
            {
                return isPad ? 4 : 3;
            }
        }

        /// <summary>
        /// Updates the span count for the new orientation, then detaches and reattaches the adapter
        /// and layout manager so the list lays out again under it. The holder constructor sizes its
        /// margins from the span count and the list's width at creation time.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            _gridLayoutManager.SpanCount = this.GetGridSpanCount();
            this.RecyclerView.SetAdapter(null);
            this.RecyclerView.SetLayoutManager(null);
            this.RecyclerView.SetAdapter(_adapter);
            this.RecyclerView.SetLayoutManager(_gridLayoutManager);
            _adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// No item decoration is supplied; spacing between cards comes from the margins set in
        /// DiagramFormViewHodler.
        /// </summary>
        protected override RecyclerView.ItemDecoration CreateItemDecoration()
        {
            return null;
        }

        /// <summary>
        /// The adapter is kept in _adapter so it can be reattached on rotation and used to look up
        /// tapped items.
        /// </summary>
        public override RecyclerViewAdapter<FepModel.IFepWorkSheet> CreateAdapter()
        {
            _adapter = new DiagramFormAdapter
            {
                OnDeleteClicked = item => ConfirmToDeleteOrder(item)
            };

            _adapter.ItemClicked += (s, e) =>
            {
                var item = _adapter.GetItem(e.Position);
                PreviewOrder(item);
            };

            return _adapter;
        }

        /// <summary>
        /// The add action is a custom ImageView action view, so its click is wired directly, and
        /// the view is passed on as the popup anchor.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.project_dashboard_menu, menu);
            var addItem = menu.FindItem(Resource.Id.action_add);

            var addButton = addItem.ActionView as ImageView;
            addButton.SetPadding(0, 0, 20, 0);
            addButton.SetImageResource(Resource.Drawable.ic_action_add);
            addButton.Click += (s, e) =>
            {
                Add(addButton);
            };

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Lists worksheets in reverse of the model's order, so list positions differ from model
        /// positions. With worksheets A, B, C, the list shows C, B, A, and tapping C gives model
        /// index 2 through IndexOf in PreviewOrder.
        /// </summary>
        protected override List<FepModel.IFepWorkSheet> LoadData()
        {
            return _viewModel.FepModel.WorkSheets.Reverse().ToList();
        }

        /// <summary>
        /// Results other than Ok are ignored; an Ok result from the report screen reloads the list.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode != Android.App.Result.Ok)
            {
                return;
            }

            if (requestCode == PREVIEW_REQUEST_CODE)
            {
                this.RefreshData();
            }
        }


        /// <summary>
        /// Users for whom CanEditReport is false get a login tip instead. Otherwise, the report
        /// screen opens for the worksheet's model index, with the type name passed in two
        /// arguments.
        /// </summary>
        private void PreviewOrder(FepModel.IFepWorkSheet ws)
        {
            if (!Utilities.M2AccountHelper.CanEditReport())
            {
                LoginHelper.ShowLoginTip(this);
                return;
            }

            var pos = _viewModel.FepModel.WorkSheets.IndexOf(ws);
            var wsType = ws.Type.ToString();
            var intent = ReportActivity.CreateIntent(this, _viewModel.ProjectId, wsType, wsType, pos);
            this.StartActivityForResult(intent, PREVIEW_REQUEST_CODE);
        }

        private void ConfirmToDeleteOrder(FepModel.IFepWorkSheet ws)
        {
            var title = GetString(Resource.String.confirm_to_delete_order);
            var content = GetString(Resource.String.delete_order_will_not_restore_confirm);

            // The callback runs only when the user confirms; it dismisses the dialog and then
            // deletes.
            Droid.Dialogs.MessageDialogFragment.Create(this, title, content, d =>
            {
                d.Dismiss();
                DeleteOrder(ws);
            }).Show(this.SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Removes the worksheet from the model, sets an Ok result for whoever started this
        /// activity, and removes just that row instead of reloading the list.
        /// </summary>
        private void DeleteOrder(FepModel.IFepWorkSheet ws)
        {
            _viewModel.FepModel.RemoveWorkSheet(ws);

            this.SetResult(Android.App.Result.Ok);

            this.RemoveData(ws);
        }

        private void Add(View view)
        {
            var popup = new AndroidX.AppCompat.Widget.PopupMenu(this, view);
            popup.Inflate(Resource.Menu.add_diagram_order_menu);

            popup.MenuItemClick += (s, e) =>
            {
                var type = GetWorkShetType(e.Item);
                this.ShowAddFormDialog(type);
            };
            popup.Show();


            // Maps the chosen menu item to a worksheet type; any item id not listed falls back to
            // Flooring.
            FepModel.FepWorkSheetType GetWorkShetType(IMenuItem menuItem)
            {
                switch (menuItem.ItemId)
                {
                    case Resource.Id.MenuChange:
                        return FepModel.FepWorkSheetType.AddModification;
                    case Resource.Id.MenuInvoice:
                        return FepModel.FepWorkSheetType.Invoice;
                    case Resource.Id.MenuQuotation:
                        return FepModel.FepWorkSheetType.Quotation;
                    case Resource.Id.MenuPhone:
                        return FepModel.FepWorkSheetType.PhoneDiagram;
                    default:
                        return FepModel.FepWorkSheetType.Flooring;
                }
            }
        }

        /// <summary>
        /// On confirm, the new worksheet is created and saved, the list is reloaded, and the report
        /// screen opens for it before the dialog closes.
        /// </summary>
        private void ShowAddFormDialog(FepModel.FepWorkSheetType type)
        {
            DetailItems.AddDiagramFormDialogFragment.Create(this, _viewModel.ModelContext, type, d =>
            {
                var ws = AddForm(d.DataContext);
                this.SetResult(Android.App.Result.Ok);
                this.RefreshData();
                PreviewOrder(ws);
                d.Dismiss();
            }).Show(this.SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Builds a worksheet from the dialog data, fills its contact fields from the cloud project
        /// record, adds it to the model and saves the project.
        /// </summary>
        private FepModel.IFepWorkSheet AddForm(DetailItems.AddDiagramFormData data)
        {
            var fepModel = _viewModel.FepModel;
            var iws = WorksheetHelper.ImportWorksheet(fepModel, data);

            var pinfo = M2CloudClient.M2Client.Instance.ProjectMgr.GetProject(_viewModel.ProjectId).ProjectInfo;
            // Quotation and PhoneDiagram worksheets get an empty first contact; every other type
            // gets the project owner.
            iws.Contact1 = iws.Type == FepModel.FepWorkSheetType.Quotation || iws.Type == FepModel.FepWorkSheetType.PhoneDiagram ? 
                    String.Empty : WorksheetHelper.GetContactString(pinfo.ProjectOwner);
            // The project address is used as the second contact for every type.
            iws.Contact2 = WorksheetHelper.GetContactString(pinfo.ProjectAddress);

            fepModel.AddWorkSheet(iws);

            M2CloudClient.M2Client.Instance.ProjectMgr.SaveProject(fepModel);

            return iws;
        }
    }

    /// <summary>
    /// Renders each worksheet as a card showing its name, amount, item count and a coloured type
    /// tag; deletion is reported through OnDeleteClicked rather than handled here.
    /// </summary>
    public class DiagramFormAdapter : RecyclerViewAdapter<FepModel.IFepWorkSheet>
    {
        public Action<FepModel.IFepWorkSheet> OnDeleteClicked { get; set; }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var hodler = holder as DiagramFormViewHodler;
            var item = GetItem(position);

            hodler.TitleTextView.Text = item.Name;
            ShowAmount(hodler, item);
            hodler.ItemsTextView.Text = hodler.ItemView.Context.GetString(Resource.String.project_detail_item_count, item.Items.Count);
            ShowType(hodler, item);
        }

        /// <summary>
        /// The delete handler reads AdapterPosition at click time, so a recycled holder deletes the
        /// item it currently shows.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var holder = new DiagramFormViewHodler(parent, this);

            holder.DeleteButton.Click += (s, e) =>
            {
                OnDeleteClicked?.Invoke(GetItem(holder.AdapterPosition));
            };

            return holder;
        }

        private void ShowAmount(DiagramFormViewHodler hodler, FepModel.IFepWorkSheet item)
        {
            // The amount uses two decimals with group separators: 1234.5 becomes "1,234.50" under
            // a culture that uses comma grouping and a dot decimal.
            hodler.AmountTextView.Text = String.Format("{0:N2}", item.TotalAmount.PreciseValue);

            // Exactly one symbol view gets the currency symbol, and the other is cleared, so a
            // recycled card keeps no stale symbol.
            if (item.CurrencySymbolOnLeft)
            {
                hodler.LeftSymbolTextView.Text = item.CurrencySymbol;
                hodler.RightSymbolTextView.Text = String.Empty;
            }
            else
            {
                hodler.LeftSymbolTextView.Text = String.Empty;
                hodler.RightSymbolTextView.Text = item.CurrencySymbol;
            }
        }

        /// <summary>
        /// Tag colours: Quotation is green, Invoice blue, PhoneDiagram brown, AddModification red,
        /// and any other type grey.
        /// </summary>
        private void ShowType(DiagramFormViewHodler hodler, FepModel.IFepWorkSheet item)
        {
            hodler.TypeTextView.Text = item.Type.ToString();

            int background;
            switch (item.Type)
            {
                case FepModel.FepWorkSheetType.Quotation:
                    background = Resource.Drawable.tag_bg_green;
                    break;
                case FepModel.FepWorkSheetType.Invoice:
                    background = Resource.Drawable.tag_bg_blue;
                    break;
                case FepModel.FepWorkSheetType.PhoneDiagram:
                    background = Resource.Drawable.tag_bg_brown;
                    break;
                case FepModel.FepWorkSheetType.AddModification:
                    background = Resource.Drawable.tag_bg_red;
                    break;
                default:
                    background = Resource.Drawable.tag_bg_gray;
                    break;
            }

            hodler.TypeTextView.SetBackgroundResource(background);
        }

        private class DiagramFormViewHodler : BaseViewHolder
        {
            public TextView TitleTextView { get; private set; }
            public TextView LeftSymbolTextView { get; private set; }
            public TextView RightSymbolTextView { get; private set; }
            public TextView AmountTextView { get; private set; }
            public TextView ItemsTextView { get; private set; }
            public TextView TypeTextView { get; private set; }
            public ImageButton DeleteButton { get; private set; }

            private static View CreateView(ViewGroup parent)
            {
                return CreateView(parent, Resource.Layout.ProjectDashboardItem);
            }

            /// <summary>
            /// Each card is fixed at 150 by 190 dp. Inside a grid, its horizontal margins centre it
            /// within its column.
            /// </summary>
            public DiagramFormViewHodler(ViewGroup parent, IItemViewActionCallback callback)
                : base(CreateView(parent), callback)
            {
                var width = DeviceUtil.Dip2Px(parent.Context, 150);
                var height = DeviceUtil.Dip2Px(parent.Context, 190);
                var layoutParams = new RecyclerView.LayoutParams(width, height);

                var recyclerView = parent as RecyclerView;
                var layoutManager = recyclerView?.GetLayoutManager() as GridLayoutManager;
                if (layoutManager != null)
                {
                    // Half of the column's spare width goes on each side. For example, a 1080 px
                    // grid with 3 columns has 360 px per column, so a 300 px card gets (360 - 300)
                    // / 2 = 30 px on each side.
                    var paddding = (recyclerView.MeasuredWidth / layoutManager.SpanCount - width) / 2;
                    layoutParams.SetMargins(paddding, 20, paddding, 20);
                }
                else
                {
                    // Outside a GridLayoutManager, a fixed 10 dp side margin is used with no
                    // vertical margin.
                    var paddding = DeviceUtil.Dip2Px(parent.Context, 10);
                    layoutParams.SetMargins(paddding, 0, paddding, 0);
                }

                this.ItemView.LayoutParameters = layoutParams;
                TitleTextView = this.ItemView.FindViewById<TextView>(Resource.Id.Number);
                LeftSymbolTextView = this.ItemView.FindViewById<TextView>(Resource.Id.leftSymbol);
                RightSymbolTextView = this.ItemView.FindViewById<TextView>(Resource.Id.rightSymbol);
                AmountTextView = this.ItemView.FindViewById<TextView>(Resource.Id.total);
                ItemsTextView = this.ItemView.FindViewById<TextView>(Resource.Id.price);
                TypeTextView = this.ItemView.FindViewById<TextView>(Resource.Id.Type);
                DeleteButton = this.ItemView.FindViewById<ImageButton>(Resource.Id.btn_delete);
            }
        }
    }
}
