/*
 * Abstract Android activity behind the floor-plan diagram editor. It loads a project's view model
 * from the intent's project id and connects the model, layer selection, product database and
 * Bluetooth measurement events to the drawing, model and tool views. It also routes taps on shapes
 * to a dialog for each shape type. Edits go through the model's command manager: each commit, undo
 * or redo posts one deferred re-estimate to the main-thread handler and redraws the views. A
 * repeating 30-second timer saves a modified model on a background task, and a lock serialises
 * that save with saves started from Finish, the project-info screen and the sign-in prompt.
 * Subclasses supply the layout, the tool view and the tool-selection hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.View;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Fep.Tools;
using AppContext = Gartatec.Fep.AppContext;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Lifecycle;
using Gartatec.Fep.App.Diagram;
using Gartatec.Revertible;
using Gartatec.Fep.Projects;
using System.Threading.Tasks;
using Gartatec.Production;
using Com.Pelvizo.Utilcode.Util;
using Com.Google.Atap.Tangoservice;
using AndroidX.AppCompat.Widget;
using System.Timers;
using Gartatec.Bluetooth;
using AndroidX.Lifecycle;
using Gartatec.Utilities;
using Microsoft.AppCenter.Crashes;
using Gartatec.M2CloudClient;
using Gartatec.Fep.App.RoomBySize;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using static AndroidX.Activity.Result.Contract.ActivityResultContracts;
using Gartatec.Droid.Utils;
using Gartatec.ValvoLio.App.Bluetooth;
using AndroidHUD;
using Gartatec.Droid.Dialogs;
using AndroidX.Fragment.App;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Views;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Templates;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.Widget;
using Gartatec.Fep.Utils;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Implements IDiscreteToolHost so the tool manager and its tools can call back into the
    /// activity; InitParameters registers this instance as the tool manager's host.
    /// </summary>
    public abstract class BaseDiagramActivity : StackFragmentActivity, IDiscreteToolHost
    {
        #region child member decalrations
        /// <summary>
        /// Surface the tools draw into; it is redrawn together with the model view and tool view
        /// after every command and after zooming.
        /// </summary>
        protected DrawingView _drawingView;
        /// <summary>
        /// Renders the model; its pixel width and height define the view center used to place
        /// measured, scanned and sized rooms.
        /// </summary>
        protected ModelView _modelView;
        protected OptionBar _optionBar;
        /// <summary>
        /// Undo and redo menu views; EnableMenuItem ignores them while they are null, so the class
        /// works before or without a subclass assigning them.
        /// </summary>
        protected MenuView _undoItem;
        protected MenuView _redoItem;
        /// <summary>
        /// Held for the whole of Save so the autosave task on a pool thread and a save on the UI
        /// thread never write the project at the same time.
        /// </summary>
        readonly object _savingProjectLock = new object();
        #endregion

        /// <summary>
        /// Main-looper handler created in OnCreate; ReestimateModel posts through it, so
        /// re-estimation runs on the UI thread after the current command handling has returned.
        /// </summary>
        protected Handler _handler;
        /// <summary>
        /// System.Timers timer whose Elapsed event is raised on a thread-pool thread, not on the UI
        /// thread, which is why AutoSave hands the save to a task rather than touching views.
        /// </summary>
        Timer _autoSaveTimer;
        /// <summary>
        /// True from the moment a re-estimate is posted until it has run; while it is set, further
        /// requests are dropped instead of queued.
        /// </summary>
        bool _reestimating;

        #region intent extra keys
        /// <summary>
        /// Intent extra carrying the id of the project to open; InitParameters reads it to create
        /// the view model.
        /// </summary>
        protected const string PROJECT_ID_KEY = "project_id";
        /// <summary>
        /// Intent extra read by TrySelectTool to choose the first tool.
        /// </summary>
        protected const string TOOL_KEY = "tool";
        #endregion

        /// <summary>
        /// Values for the TOOL_KEY extra; any other value, including the default 0 when the extra
        /// is absent, leaves the tool unchanged.
        /// </summary>
        public const int TOOL_FREE_DRAW = 1;
        public const int TOOL_ROOM_BY_SIZE = 2;
        public const int TOOL_RECT_BY_DRAG = 3;

        /// <summary>
        /// All three launchers are registered in OnCreate; the picker's result URI is chained into
        /// the import launcher.
        /// </summary>
        private ActivityResultLauncher _pickPdfLuancher;
        private ActivityResultLauncher _importPdfLuancher;
        /// <summary>
        /// Used instead of StartActivity for report, share and DXF export so the app-review prompt
        /// appears when the launched activity returns.
        /// </summary>
        private ActivityResultLauncher _showAppReviewLuancher;
        protected abstract int LayoutId { get; }
        public abstract ToolView ToolView { get; }

        #region abstract methods
        protected abstract void SelectFreeDrawTool();
        protected abstract void SelectRoomBySizeTool();
        protected abstract void MultipleShapesSelect();
        public abstract void StartActionMode();
        public abstract void FinishActionMode();
        public abstract void TapShape(Model.IShape shape, GeometryLib.Point2d point);
        public abstract void LongPressShape(Model.IShape shape, GeometryLib.Point2d point);
        public abstract void HighLightRollCut(FepModel.ICut cut);
        protected abstract void ToolTypeChanged();
        #endregion

        /// <summary>
        /// Created once in InitParameters; FepModel, ToolManager, ShapeManager, ModelContext and
        /// Project all read through it, so none of them can be used before InitParameters has run.
        /// </summary>
        protected DiagramViewModel DiagramViewModel { get; private set; }
        protected BleViewModel BleViewModel { get; private set; }

        public Activity Activity => this;
        public AndroidX.AppCompat.View.ActionMode ToolActionMode { get; protected set; }
        public KeyboardPopupWindow KeyboardWindow { get; set; }
        public int? CurrentContextMenuId { get; set; }

        public View ModelView { get => _modelView; }
        public View DrawingView { get => _drawingView; }
        protected BleConnectionView BleConnectionView { get; set; }


        /// <summary>
        /// Re-read on every access through GetProject, which logs an error and shows the
        /// load-failed dialog when the view model has no project.
        /// </summary>
        protected ProjectInfo Project => GetProject();
        protected FepModel.IFepModel FepModel => DiagramViewModel.FepModel;
        public Fep.ViewModels.ModelContext ModelContext => GetModelContext();
        protected ToolManager ToolManager => DiagramViewModel.ToolManager;
        protected Models.ShapeManager ShapeManager => DiagramViewModel.ShapeManager;
        /// <summary>
        /// Converts between logical model units and device pixels for the selected layer, so it
        /// follows the layer selection.
        /// </summary>
        public Coordinate Coordinate => ModelContext.SelectedLayer.Coordinate;
        private ProjectManager ProjectManager => AppContext.Default.ProjectManager;
        /// <summary>
        /// Whatever database the product database manager currently holds;
        /// CurrentProductDatabaseChanged pushes later changes into the model.
        /// </summary>
        public Production.IProductDatabase ProductDatabase => AppContext.Default.ProductDatabaseManager.CurrentProductDatabase;

        /// <summary>
        /// Creates both view models and subscribes to their live data with this activity as owner:
        /// tool-type changes call the subclass hook, deletions clean up the tap selection, and
        /// profile syncs save the measure settings and redraw.
        /// </summary>
        protected override void InitParameters()
        {
            base.InitParameters();
            string projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
            DiagramViewModel = DiagramViewModel.CreateViewModel(this, projectId);

            // Gives tools a route back to this activity; ToggleShapeActive later reads the host
            // back through the tool manager.
            DiagramViewModel.ToolManager.Host = this;
            DiagramViewModel.LdToolTypeChanged.Observe(this, new CustomObserver(ld => ToolTypeChanged()));
            DiagramViewModel.LdShapeDeleted.Observe(this, new CustomDataObserver<IShape>(s => ShapeDeleted(s)));
            // After a profile sync the project measure is written again so the model uses the
            // synced settings, and both views redraw to show them.
            DiagramViewModel.LdProfileSynced.Observe(this, new CustomObserver(ld =>
            {
                Utils.DiagramHelper.SaveProjectMeasure(FepModel);
                _modelView?.Invalidate();
                ToolView?.Invalidate();
            }));
            // ble (measurement device)
            BleViewModel = BleViewModel.CreateViewModel(this);
            // Every connection-state change is pushed to BleConnectionView, which a subclass must
            // have assigned by then.
            BleViewModel.LdConnectState.Observe(this, new CustomObserver(ld => OnBleConnectionStateChanged(BleViewModel.ConnectionState)));
        }

        /// <summary>
        /// The order matters: views must exist before AttachModel gives them the model context, and
        /// the timer must exist before AttachModel enables it, because EnableAutoSave returns
        /// without effect when there is no timer and autosave would then stay off.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(LayoutId);

            // Bound to the main looper so posted work such as re-estimation runs on the UI thread.
            _handler = new Handler(MainLooper);

            InitializeViews();
            InitAutoSaveTimer();
            UpdateTitle();
            AttachModel();
            // Runs after AttachModel so the chosen tool starts against a model already bound to
            // the views.
            TrySelectTool();

            // The import result only refreshes the title; the project id passed to the callback is
            // not used here.
            _importPdfLuancher = RegisterForActivityResult(new ImportPdfResultContract(), new ImportPdfCallback(projectId =>
            {
                UpdateTitle();
            }));

            // The URI of the chosen document is packed with the current project id and handed
            // straight to the import launcher.
            _pickPdfLuancher = RegisterForActivityResult(
               new ActivityResultContracts.OpenDocument(),
               new ActivityResultCallback<Android.Net.Uri>(uri =>
               {
                   // Project is read when the pick returns, not when the picker was launched.
                   var input = new ImportPdfResultContract.Input() { ProjectId = Project.Id, Uri = uri };
                   _importPdfLuancher.Launch(input);
               })
            );
            // The result of the launched activity is ignored: every return shows the review
            // prompt.
            _showAppReviewLuancher = RegisterForActivityResult(
                new ActivityResultContracts.StartActivityForResult(),
                new ActivityResultCallback(v =>
                {
                    AppReviewHelper.ShowReview(this);
                })
            );
        }

        /// <summary>
        /// Bluetooth measurements are received only between OnResume and OnPause, so readings taken
        /// while another screen is in front do not reach this diagram.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            RegisterBleEvent();
        }

        /// <summary>
        /// Mirrors OnResume so the shared BleManager does not keep calling into a paused activity.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            UnregisterBleEvent();
        }

        /// <summary>
        /// Disposing the timer stops further Elapsed events, and clearing the field makes later
        /// EnableAutoSave calls do nothing.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            DisposeAutoSaveTimer();
        }

        /// <summary>
        /// A modified model is saved on the calling thread before the activity finishes; Save
        /// checks modification again and also checks the read-only rule.
        /// </summary>
        public override void Finish()
        {
            if (FepModel != null)
            {
                if (FepModel.Modified)
                {
                    Save();
                }
            }
            base.Finish();
        }

        /// <summary>
        /// Results pass through the base class first and are then forwarded to whichever tool is
        /// current, so tools that launched activities get their answers.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            ToolManager.CurrentTool.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Maps the TOOL_KEY extra to one of the three tool selectors; free draw and room-by-size
        /// are left to the subclass.
        /// </summary>
        private void TrySelectTool()
        {
            switch (Intent.GetIntExtra(TOOL_KEY, 0))
            {
                case TOOL_FREE_DRAW:
                    SelectFreeDrawTool();
                    break;
                case TOOL_ROOM_BY_SIZE:
                    SelectRoomBySizeTool();
                    break;
                case TOOL_RECT_BY_DRAG:
                    SelectRectByDragTool();
                    break;
                default:
                    break;
            }
        }

        /// <summary>默认拖拽矩形工具</summary>
        protected void SelectRectByDragTool()
        {
            // Selects the rectangle tool through SelectTool, which also redraws the tool view.
            SelectTool(typeof(AddRectangleRoomTool));
        }

        /// <summary>设置布局参考工具</summary>
        protected void SetLayoutDirection()
        {
            // The current tool restores its state before the layout-direction tool is pushed on
            // top of it; SetPatternPosition follows the same order.
            ToolManager.CurrentTool.TryRestoreState();
            ToolManager.Push(typeof(SetLayoutDirectionTool));
        }

        #region views action
        /// <summary>
        /// Looks up the two views that every layout must contain; subclasses that override this
        /// should call it, since AttachModel uses both fields.
        /// </summary>
        protected virtual void InitializeViews()
        {
            _drawingView = FindViewById<DrawingView>(Resource.Id.drawing_view);
            _modelView = FindViewById<ModelView>(Resource.Id.model_view);
        }

        /// <summary>
        /// Returns early when there is no model context (the getter has already reported it),
        /// otherwise sets the menu state from the command manager's undo and redo availability.
        /// </summary>
        protected virtual void UpdateUndoRedoItem()
        {
            if (ModelContext == null)
                return;

            EnableMenuItem(_undoItem, FepModel.CommandMgr.CanUndo);
            EnableMenuItem(_redoItem, FepModel.CommandMgr.CanRedo);
        }

        /// <summary>
        /// Only the opacity changes: 1.0 when enabled, 0.5 when disabled.
        /// </summary>
        protected void EnableMenuItem(MenuView item, bool enable)
        {
            if (item == null)
                return;
            item.Alpha = (enable) ? 1.0F : 0.5F;
        }
        #endregion

        #region model action
        /// <summary>
        /// Binds the context to both views, hands the current product database to the model,
        /// subscribes to command, layer and database events, and starts autosave. Only the selected
        /// layer's ShapeSelected is subscribed; the two layer-index handlers move that subscription
        /// when the selection changes.
        /// </summary>
        protected virtual void AttachModel()
        {
            _drawingView.ModelContext = ModelContext;
            _modelView.ModelContext = ModelContext;
            FepModel.CurrentProductDatabase = ProductDatabase;
            RegisterModelEvents();
            UpdateUndoRedoItem();
            // Changing and Changed come as a pair: the first unsubscribes from the old layer, the
            // second subscribes to the new one.
            ModelContext.SelectedLayerIndexChanging += SelectedLayerIndexChanging;
            ModelContext.SelectedLayerIndexChanged += SelectedLayerIndexChanged;
            //set layer
            ModelContext.SelectedLayer.ShapeSelected += ShapeSelected;
            AppContext.Default.ProductDatabaseManager.CurrentProductDatabaseChanged += CurrentProductDatabaseChanged;
            EnableAutoSave(true);

            // Profile settings are loaded before the measure is saved, so the saved measure
            // reflects the loaded profile.
            M2Client.Instance.ProfileMgr.LoadSettings();
            Utils.DiagramHelper.SaveProjectMeasure(FepModel);
        }

        /// <summary>
        /// Reverses AttachModel; ShapeSelected is removed from the layer selected at that moment,
        /// which is the one the layer handlers keep subscribed.
        /// </summary>
        protected virtual void DetachModel()
        {
            UnregisterModelEvents();
            ModelContext.SelectedLayerIndexChanging -= SelectedLayerIndexChanging;
            ModelContext.SelectedLayerIndexChanged -= SelectedLayerIndexChanged;
            ModelContext.SelectedLayer.ShapeSelected -= ShapeSelected;
            AppContext.Default.ProductDatabaseManager.CurrentProductDatabaseChanged -= CurrentProductDatabaseChanged;
            EnableAutoSave(false);
        }

        /// <summary>
        /// Subscribes to command completion, for undo, redo and redraw, and to committing, for
        /// re-estimation; UnregisterModelEvents removes the same pair.
        /// </summary>
        protected virtual void RegisterModelEvents()
        {
            FepModel.CommandMgr.CommandDone += CommandDone;
            FepModel.CommandMgr.CommandCommitting += CommandComitting;
        }

        protected virtual void UnregisterModelEvents()
        {
            FepModel.CommandMgr.CommandDone -= CommandDone;
            FepModel.CommandMgr.CommandCommitting -= CommandComitting;
        }

        /// <summary>
        /// A tapped shape whose Parent became null was removed from the model by the command, so it
        /// is unselected and cleared to keep the tool view from holding a detached shape. After
        /// that, undo and redo re-estimate, all three views redraw, and the undo and redo items are
        /// refreshed.
        /// </summary>
        protected virtual void CommandDone(object sender, CommandDoneEventArgs e)
        {
            var shape = ToolView.TapShape;
            if (shape != null && shape.Parent == null)
            {
                var context = ModelContext.SelectedLayer;
                if (context.Selection.Contains(shape))
                {
                    context.Unselect(shape);
                }
                ToolView.TapShape = null;
            }

            if (e.CommandDoneType == CommandDoneType.Undo || e.CommandDoneType == CommandDoneType.Redo)
            {
                // Undo and redo re-estimate with commandEnabled false; commits re-estimate with
                // true through CommandComitting.
                ReestimateModel(false);
            }
            _modelView.Invalidate();
            ToolView.Invalidate();
            _drawingView.Invalidate();
            UpdateUndoRedoItem();
        }

        /// <summary>
        /// Raised while a command is committing; the re-estimate itself is posted, so it runs after
        /// this handler returns.
        /// </summary>
        protected virtual void CommandComitting(object sender, EventArgs e)
        {
            ReestimateModel(true);
        }

        /// <summary>
        /// Raised before the index changes, so SelectedLayer is still the old layer; the bound
        /// check skips unsubscribing when the old index is no longer below LayerCount.
        /// </summary>
        private void SelectedLayerIndexChanging(object sender, EventArgs e)
        {
            if (ModelContext.SelectedLayerIndex < ModelContext.LayerCount)
            {
                ModelContext.SelectedLayer.ShapeSelected -= ShapeSelected;
            }
        }

        private void SelectedLayerIndexChanged(object sender, EventArgs e)
        {
            // The newly selected layer now reports selections to ShapeSelected.
            ModelContext.SelectedLayer.ShapeSelected += ShapeSelected;
        }

        /// <summary>
        /// The first selected shape becomes the tool view's tapped shape, or null when the
        /// selection is empty, and the model view redraws to show it.
        /// </summary>
        private void ShapeSelected(object sender, Fep.ViewModels.ShapeEventArgs e)
        {
            ToolView.TapShape = ModelContext.SelectedLayer.Selection.FirstOrDefault();
            ModelView.Invalidate();
        }

        //set productdb
        private void CurrentProductDatabaseChanged(object s, EventArgs e)
        {
            // The model can be missing while the view model failed to load, so the new database is
            // applied only when there is a model.
            if (FepModel != null)
            {
                FepModel.CurrentProductDatabase = ProductDatabase;
            }
        }

        /// <summary>
        /// Runs under the lock and returns without writing when the model context is missing,
        /// nothing changed, or the project is read-only for the current account. It can run on a
        /// pool thread from AutoSave, which is why the thumbnail refresh is moved to the UI thread.
        /// </summary>
        private void Save()
        {
            lock (_savingProjectLock)
            {
                // A second save queued behind the lock finds Modified already false here and
                // returns without writing.
                if (ModelContext == null || !FepModel.Modified)
                    return;

                if (IsReadonly())
                    return;

                DoSave();

                UpdateThumbnail();
            }
        }

        /// <summary>
        /// Stamps the UTC modification time, saves the model through the M2 client and updates the
        /// project record. Modified is cleared last, so a save that throws leaves the model marked
        /// modified for the next attempt.
        /// </summary>
        private void DoSave()
        {
            Project.LastModified = DateTime.UtcNow;
            M2Client.Instance.ProjectMgr.SaveProject(FepModel);
            ProjectManager.ChangeProject(Project);
            FepModel.Modified = false;
        }

        private void UpdateThumbnail()
        {
            // Posted to the UI thread because Save may be running on a background task.
            RunOnUiThread(() =>
            {
                // Reloads the diagram thumbnail for the project's current revision, so the list
                // shows the saved state.
                AppContext.Default.DiagramThumbnailLoader.StartLoadImage(Project.Id, Project.GetRevision(), true);
            });
        }

        /// <summary>
        /// A no-op when the timer has not been created yet or has already been disposed.
        /// </summary>
        private void EnableAutoSave(bool enable)
        {
            if (_autoSaveTimer == null)
                return;
            _autoSaveTimer.Enabled = enable;
        }

        /// <summary>
        /// Runs on the timer's thread. Read-only projects are skipped here without the owner
        /// exception that IsReadonly applies in Save.
        /// </summary>
        private void AutoSave()
        {
            if (Project == null || Project.IsReadonly)
                return;

            if (FepModel.Modified)
            {
                // The save runs on a thread-pool task so that writing the project never blocks the
                // timer thread.
                Task.Factory.StartNew(Save);
            }
        }

        private void InitAutoSaveTimer()
        {
            // 30000 ms is a 30-second period; AutoReset repeats it. A new System.Timers.Timer
            // starts disabled, and AttachModel turns it on through EnableAutoSave.
            _autoSaveTimer = new Timer(30000)
            {
                AutoReset = true
            };
            _autoSaveTimer.Elapsed += (s, e) => AutoSave();
        }

        private void DisposeAutoSaveTimer()
        {
            // Safe to call more than once: after the first call the field is null.
            if (_autoSaveTimer == null)
                return;
            _autoSaveTimer.Dispose();
            _autoSaveTimer = null;
        }

        /// <summary>
        /// Read-only blocks saving only for accounts other than the owner. The owner and the
        /// current M2 id are compared after lower-casing and trimming, so an owner of " ABC" and an
        /// id of "abc" count as the same account.
        /// </summary>
        private bool IsReadonly()
        {
            return Project.IsReadonly && Project.Owner.ToLower().Trim() != M2Client.Instance.M2Id.ToLower().Trim();
        }

        #endregion

        /// <summary>
        /// Takes the roll results of the estimate area and does nothing when there are none. With
        /// exactly one, every seam in the model is reset and that result is estimated. With
        /// several, a dialog lets the user pick products, and only the regions carrying a picked
        /// product are reset.
        /// </summary>
        protected void Estimate(RollEstDirection direction)
        {
            var area = ModelContext.GetEstimateArea();
            var results = area.EstimateResults.OfType<IRollEstimateResult>().ToArray();
            if (results.Length == 0)
                return;

            if (results.Length == 1)
            {
                ResetModelSeam(this.FepModel);
                ModelHelper.Estimate(this.FepModel, results[0], direction);
            }
            else
            {
                List<IProduct> products = results.Select(r => r.Product).ToList();
                AssignProductDialog dialogBuilder = new AssignProductDialog(this, products);
                dialogBuilder.Direction = direction;
                // The positive button gets no listener here; its click listener is replaced after
                // Show, which keeps the dialog open when nothing is checked.
                dialogBuilder.SetPositiveButton(Resource.String.confirm, (EventHandler<DialogClickEventArgs>)null);
                dialogBuilder.SetNegativeButton(Resource.String.cancel, (s, e) => { });

                var dialog = dialogBuilder.Create();
                dialog.Show();

                // GetButton can only be reached after Show, so this handler is attached after the
                // dialog is shown; it closes the dialog through Dismiss only once at least one
                // product is checked.
                dialog.GetButton((int)DialogButtonType.Positive).Click += (s, e) =>
                {
                    List<IProduct> selProducts = dialogBuilder.GetCheckedItems();
                    if (selProducts == null || selProducts.Count == 0)
                    {
                        ToastUtils.ShowShort(Resource.String.pick_rolls_has_not_selected);
                        return;
                    }

                    // Keeps the results whose product was checked, in their original order.
                    var selResults = results.Where(r => selProducts.Contains(r.Product)).ToArray();
                    ResetSeamByProduct(this.FepModel, selProducts);
                    ModelHelper.Estimate(this.FepModel, selResults, direction);
                    FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.SetEstimateLayoutDirection);
                    dialog.Dismiss();
                };
            }

        }

        /// <summary>
        /// Inside one command, every plan region of every room on every layer has its cut reset and
        /// automatic seam optimisation turned on, so the whole reset is undone as one step.
        /// </summary>
        private void ResetModelSeam(FepModel.IFepModel fepModel)
        {
            var regions = fepModel.Layers.SelectMany(l => l.Rooms).SelectMany(r => r.GetPlanRegions());
            using (var c = fepModel.CommandMgr.Start())
            {
                foreach (var region in regions)
                {
                    region.ResetCutAndUpdate(null, false);
                    region.AutoOptimizeSeam = true;
                }
                fepModel.CommandMgr.Commit(false);
            }
        }
        /// <summary>
        /// The same reset, limited to regions whose assigned products include at least one of the
        /// given products; the break makes sure each region is reset at most once.
        /// </summary>
        private void ResetSeamByProduct(FepModel.IFepModel fepModel, List<IProduct> products)
        {
            var regions = fepModel.Layers.SelectMany(l => l.Rooms).SelectMany(r => r.GetPlanRegions());

            using (var c = fepModel.CommandMgr.Start())
            {
                foreach (var region in regions)
                {
                    List<IProduct> regionProducts = region.GetShapeAssignProduct();
                    foreach (var product in products)
                    {
                        if (regionProducts.Contains(product))
                        {
                            region.ResetCutAndUpdate(null, false);
                            region.AutoOptimizeSeam = true;
                            break;
                        }
                    }
                }
                fepModel.CommandMgr.Commit(false);
            }
        }

        protected void ZoomToFit()
        {
            // 8 dp of margin converted to pixels for this screen's density, so the fitted plan
            // keeps the same physical gap on any device.
            int offset = DeviceUtil.Dip2Px(this, 8);
            ModelContext.SelectedLayer.ZoomToFit(
                _modelView.Width,
                _modelView.Height,
                offset,
                true);
            _drawingView.Invalidate();
            _modelView.Invalidate();
            ToolView.Invalidate();
        }

        /// <summary>
        /// Hook for subclasses after a view option changes; the base version redraws all three
        /// views.
        /// </summary>
        protected virtual void OnViewOptionChanged()
        {
            ToolView.Invalidate();
            ModelView.Invalidate();
            DrawingView.Invalidate();
        }

        /// <summary>
        /// The layers screen's result comes back through OnActivityResult, which also forwards it
        /// to the current tool.
        /// </summary>
        protected void ShowLayers()
        {
            var intent = LayersActivity.CreateIntent(this, Project.Id);
            StartActivityForResult(intent, Requests.LAYERS_REQUEST);
        }

        #region handle messages from bluetooth device
        /// <summary>
        /// BleManager is a shared instance, so the handler is added in OnResume and removed in
        /// OnPause to avoid duplicate subscriptions.
        /// </summary>
        private void RegisterBleEvent()
        {
            BleManager.Instance.OnMeasured += BleOnMeasuredEvent;
        }

        private void UnregisterBleEvent()
        {
            BleManager.Instance.OnMeasured -= BleOnMeasuredEvent;
        }

        /// <summary>
        /// Ignored unless the account may use the laser. A length reading goes to the current tool
        /// only when that tool is a DiscreteTool. A room reading is run on the UI thread because it
        /// changes the model and may show dialogs.
        /// </summary>
        private void BleOnMeasuredEvent(object sender, MeasureData measureData)
        {
            if (!M2AccountHelper.CanUseLaser())
            {
                return;
            }
            if (measureData.Type == MeasureDataType.Length)
            {
                (ToolManager.CurrentTool as DiscreteTool)?.InputLength(measureData.Length);
            }
            else if (MeasureDataType.Room == measureData.Type)
            {
                RunOnUiThread(() =>
                {
                    var points = measureData.RoomData;
                    AddRoomFromMeazor(points);
                });
            }
        }

        /// <summary>
        /// Each measured point is an offset in logical units, added to the logical position of the
        /// view center. Consecutive points form edges, and no edge from the last point back to the
        /// first is added here; closure is judged by DetectIsClosed on the edges as given.
        /// </summary>
        private void AddRoomFromMeazor(List<Point2d> roomData)
        {
            // Null or fewer than three points is dropped silently, without a message.
            if (roomData is null || roomData.Count < 3)
            {
                return;
            }

            // Shifting right by one halves the integer size, so a 1080×1920 view gives the center
            // (540, 960) in device pixels.
            var viewCenter = new Point2d(_modelView.Width >> 1, _modelView.Height >> 1);
            var logicalCenter = Coordinate.DeviceToLogical(viewCenter);
            var lines = new List<Line2dObj>();
            for (int i = 0; i < roomData.Count() - 1; i++)
            {
                var p1 = new Point2d(logicalCenter.X + roomData[i].X, logicalCenter.Y + roomData[i].Y);
                var p2 = new Point2d(logicalCenter.X + roomData[i + 1].X, logicalCenter.Y + roomData[i + 1].Y);
                var line = new Line2d(p1, p2);
                lines.Add(line);
            }

            // Self-intersection is checked before closure; each failure shows its own message
            // dialog and adds no room.
            if (PolygonHelper.AreLinesIntersect(lines.ToArray()))
            {
                var info = GetString(Resource.String.measure_result_polygon_has_intersection);
                MessageDialogFragment.Create(this, null, info).Show(SupportFragmentManager, string.Empty);
                return;
            }

            // Three points pass the earlier check but give only two edges, so they are rejected
            // here as not closed.
            if (lines.Count < 3 || !GeoApiLineSet.DetectIsClosed(lines))
            {
                var info = GetString(Resource.String.measure_result_polygon_is_not_close);
                MessageDialogFragment.Create(this, null, info).Show(SupportFragmentManager, string.Empty);
                return;
            }

            //赋值
            using (var c = ModelContext.Model.CommandMgr.Start())
            {
                // The edges become a polygon turned anticlockwise, then a room with the next free
                // room name on the selected layer, all inside one command so adding it is undone
                // as one step.
                var polygon = new Polygon2d();
                polygon.CreateDirect(lines);
                polygon.MakeAntiClockwise();
                var roomObj = Shape.Factory.CreateRoom(polygon);
                roomObj.Label = ModelContext.AllocateRoomName(GetString(Resource.String.room));
                ModelContext.SelectedLayer.Layer.Rooms.Add(roomObj);
                ModelContext.Model.CommandMgr.Commit(false);
            }
        }

        #endregion

        /// <summary>
        /// Returns an empty title when the context or project is missing. With more or fewer than
        /// one layer it appends the layer position counted from 1, so index 1 of 3 layers gives
        /// "Name(2/3)"; a single layer shows only the name, or "" when it has none.
        /// </summary>
        protected string DiagramTitle()
		{
			var context = ModelContext;
			var project = Project;
			if (context == null || project == null)
				return string.Empty;

			if (context.LayerCount != 1)
				return $"{project.Name}({context.SelectedLayerIndex + 1}/{context.LayerCount})";

			return project.Name ?? "";
		}

        protected void ImportImage(string path)
        {
            // Imports the image into the selected layer and logs it as an image object added from
            // an image import.
            Utils.DiagramHelper.ImportImage(ModelContext, path, ModelContext.SelectedLayer.Layer);
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(FirebaseEvent.AddDiagramObject,FirebaseContent.DrawImage ,FirebaseMethod.ImportFromImage);
        }

        protected void ModifyImageByUri(Android.Net.Uri imageUri)
        {
            // The photo editor writes into the project's image cache path; its result arrives with
            // MODIFY_IMAGE_REQUEST.
            var cachePath = Project.GetImageCacheFilePath(this);
            var intent = PhotoActivity.CreateIntent(this, imageUri, cachePath);
            StartActivityForResult(intent, Requests.MODIFY_IMAGE_REQUEST);
        }

        protected void ModifyImageByPath(string path)
        {
            // A null or empty path is ignored, so no editor opens without an image.
            if (string.IsNullOrEmpty(path))
                return;
            var cachePath = Project.GetImageCacheFilePath(this);
            var intent = PhotoActivity.CreateIntent(this, path, cachePath);
            StartActivityForResult(intent, Requests.MODIFY_IMAGE_REQUEST);
        }

        /// <summary>
        /// Opens floor-plan scanning; MeasurementFromTango handles the data it returns.
        /// </summary>
        protected void StartTangoMeasurement()
        {
            var intent = FloorPlanActivity.CreateIntent(this);
            StartActivityForResult(intent, Requests.TANGO_MEASUREMENT_REQUEST);
        }

        #region tool utility function

        /// <summary>
        /// Switches through the tool manager and redraws the tool view so the new tool's overlay
        /// appears at once.
        /// </summary>
        protected void SelectTool(Type type, params object[] args)
        {
            ToolManager.Select(type, args);
            ToolView.Invalidate();
        }

        /// <summary>
        /// Like SelectTool, but through Push.
        /// </summary>
        protected void PushTool(Type type, params object[] args)
        {
            ToolManager.Push(type, args);
            ToolView.Invalidate();
        }
        #endregion
        
        /// <summary>
        /// Vertices arrive in meters as flat x,y pairs and are scaled in place to millimeters, so
        /// 2.5 becomes 2500. The plan center comes from the union bounds of all rooms, and every
        /// room is shifted by the same offset, so the plan is centered in the view while the rooms
        /// keep their positions relative to each other. Scanning restarts when the result asks to
        /// continue.
        /// </summary>
        protected void MeasurementFromTango(Intent data)
        {
            List<float[]> roomVertices = FloorPlanActivity.GetRoomVerticesFromData(data);
            // No rooms in the result means nothing to add and no restart.
            if (roomVertices == null || roomVertices.Count == 0)
                return;

            foreach (float[] vertices in roomVertices)
            {
                for (int i = 0; i < vertices.Length; i++)
                {
                    // Scale meter to milimeter.
                    vertices[i] = vertices[i] * 1000.0f;
                }
            }

            RectF planBoundDevice = GetPlanBound(roomVertices);
            // The bounds are in logical millimeters; their center is converted to device pixels
            // because AddRoomFromTango applies the shift in pixel space.
            Point2d planCenter = Coordinate.LogicalToDevice(new Point2d(planBoundDevice.CenterX(), planBoundDevice.CenterY()));
            foreach (float[] vertices in roomVertices)
            {
                AddRoomFromTango(planCenter, vertices);
            }
            // Rooms are added through commands without redrawing, so the model view is redrawn
            // once after all of them.
            _modelView.Invalidate();

            if (FloorPlanActivity.GetContinueToMeasure(data))
            {
                StartTangoMeasurement();
            }
        }

        /// <summary>
        /// RectF starts empty at (0,0,0,0); Union ignores an empty argument and replaces an empty
        /// receiver, so the result is exactly the union of the room bounds.
        /// </summary>
        private RectF GetPlanBound(List<float[]> roomVertices)
        {
            RectF result = new RectF();
            foreach (float[] vertices in roomVertices)
            {
                RectF roomBoundDevice = Fep.Tangos.utils.PolygonUtils.GetBoundsByVertices(vertices);
                result.Union(roomBoundDevice);
            }
            return result;
        }

        /// <summary>
        /// Point i and i+1 and the next pair, wrapping through % count, form an edge, so the last
        /// edge returns to the first point: 8 floats (4 points) give 4 edges. Points are shifted in
        /// device space by the gap between the view center and the plan center and then converted
        /// back to logical units.
        /// </summary>
        private void AddRoomFromTango(Point2d planCenter, float[] vertices)
        {
            var center = new Point2d(_modelView.Width >> 1, _modelView.Height >> 1);
            var deltaX = center.X - planCenter.X;
            var deltaY = center.Y - planCenter.Y;
            var count = vertices.Length;

            var lines = new List<Line2dObj>();
            for (var i = 0; i < count; i += 2)
            {
                var point00 = Coordinate.LogicalToDevice(new Point2d(vertices[i], vertices[i + 1]));
                var point11 = Coordinate.LogicalToDevice(new Point2d(vertices[(i + 2) % count], vertices[(i + 3) % count]));
                var point1 = Coordinate.DeviceToLogical(new Point2d(point00.X + deltaX, point00.Y + deltaY));
                var point2 = Coordinate.DeviceToLogical(new Point2d(point11.X + deltaX, point11.Y + deltaY));
                Line2dObj edge = new Line2d(point1, point2);
                lines.Add(edge);
            }

            //赋值
            var polygon = new Polygon2d();
            polygon.CreateDirect(lines);
            // After the anticlockwise turn, the polygon is rotated by π about its bounding-box
            // center and then reflected about that same center, before it becomes a room.
            polygon.MakeAntiClockwise();
            Point2d center1 = polygon.BoundingRect.Center;
            polygon.RotateAt(center1, new Angle(Math.PI));
            polygon.Reflect(center1);
            using (var c = ModelContext.Model.CommandMgr.Start())
            {
                var roomObj = Shape.Factory.CreateRoom(polygon);
                roomObj.Label = ModelContext.AllocateRoomName(GetString(Resource.String.room));
                ModelContext.SelectedLayer.Layer.Rooms.Add(roomObj);
                ModelContext.Model.CommandMgr.Commit(false);
            }
        }

        /// <summary>
        /// Requires an installed Tango service reporting a version above 0 and one of the device
        /// models the DeviceUtil checks recognise. Any exception from these checks is caught and
        /// the method returns false.
        /// </summary>
        protected bool IsTangoSupport()
        {
            try
            {
                if (Tango.GetVersion(this) <= 0)
                {
                    return false;
                }

                if (DeviceUtil.IsLenovoPB2_690N() || DeviceUtil.IsAsusZenFone() || DeviceUtil.IsProjectTango())
                {
                    return true;
                }
            }
            catch
            {
                //没有安装调平板必要应用
            }

            return false;
        }

        /// <summary>
        /// Width and Length are converted to pixels and laid out as a rectangle centered on the
        /// view, then the corners are converted back. The room therefore keeps its logical size and
        /// appears at the view center. Corners are added top-left, bottom-left, bottom-right,
        /// top-right, all inside one command.
        /// </summary>
        protected void AddRoomBySize(BySizeRoomInfo roomInfo)
        {
            FirebaseAnalyticsHelper.LogMethodEvent(FirebaseEvent.AddRoom, FirebaseMethod.Tool);
            //赋值
            using (var c = ModelContext.Model.CommandMgr.Start())
            {
                var context = ModelContext.SelectedLayer;
                var points = new List<Point2d>();
                // Integer halves of the view size; the room's half-extents are subtracted from and
                // added to this center.
                var middleX = _modelView.Width / 2;
                var middleY = _modelView.Height / 2;
                var topLeft = new Point2d(middleX - Coordinate.LogicalToDevice(roomInfo.Width) / 2, middleY - Coordinate.LogicalToDevice(roomInfo.Length) / 2);
                var bottomRight = new Point2d(middleX + Coordinate.LogicalToDevice(roomInfo.Width) / 2, middleY + Coordinate.LogicalToDevice(roomInfo.Length) / 2);
                var tlCoord = Coordinate.DeviceToLogical(topLeft);
                var brCoord = Coordinate.DeviceToLogical(bottomRight);
                points.Add(new Point2d(tlCoord.X, tlCoord.Y));
                points.Add(new Point2d(tlCoord.X, brCoord.Y));
                points.Add(new Point2d(brCoord.X, brCoord.Y));
                points.Add(new Point2d(brCoord.X, tlCoord.Y));
                var polygon = new Polygon2d(points, false);
                var room = Shape.Factory.CreateRoom(polygon);
                room.Label = roomInfo.RoomLabel;
                context.Layer.Rooms.Add(room);
                ModelContext.Model.CommandMgr.Commit(false);
            }
        }

        /// <summary>
        /// Coalesces requests: the first one sets the flag and posts a single Reestimate to the
        /// main looper, and calls made before it runs are dropped. The first caller's
        /// commandEnabled value is the one used. The flag is cleared after Reestimate returns, and
        /// then the model view redraws.
        /// </summary>
        protected void ReestimateModel(bool commandEnabled)
        {
            if (_reestimating)
                return;

            _reestimating = true;
            _handler.Post(() =>
            {
                FepModel.Reestimate(commandEnabled);
                _reestimating = false;
                _modelView.Invalidate();
            });
        }

        /// <summary>
        /// Only the first returned path is used; it is opened in the photo editor rather than
        /// imported directly.
        /// </summary>
        protected void ShowAddPhotoDialog()
        {
            AddPhotoDialogFragment
                .Create(this, false, (d, list) =>
                {
                    d.Dismiss();
                    var path = list.FirstOrDefault();
                    if (!string.IsNullOrEmpty(path))
                    {
                        ModifyImageByPath(path);
                    }
                })
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Shows the clear-all warning with a no-undo message; only the confirm action clears the
        /// photos and then closes the dialog.
        /// </summary>
        protected void ConfirmToClearPhotos()
        {
            MessageDialogFragment.Create(
                this,
                GetString(Resource.String.clear_all_photos_warning),
                GetString(Resource.String.error_no_undo),
                d =>
                {
                    ClearPhotosOfSelectedShapes();
                    d.Dismiss();
                },
                true)
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// For a stair unit the photos are cleared on its parent rather than on the unit, so a
        /// stairway with several selected units is cleared once per unit. Other shapes are cleared
        /// directly, and then the model view redraws.
        /// </summary>
        private void ClearPhotosOfSelectedShapes()
        {
            foreach (var shape in ModelContext.SelectedLayer.Selection)
            {
                if (shape is IStairUnit)
                {
                    Shape.ClearPhotos(shape.Parent);
                    continue;
                }
                Shape.ClearPhotos(shape);
            }
            ModelView.Invalidate();
        }

        /// <summary>
        /// Runs Save synchronously on the calling thread when the info screen reports a model
        /// change; setting Modified first keeps Save from skipping.
        /// </summary>
        protected void SaveProjectInfoAsync(Intent data)
        {
            if (ProjectInfoActivity.GetModelModifityResult(data))
            {
                FepModel.Modified = true;
                Save();
            }
        }

        #region tapshape
        protected void FlipRoom(IRoom room, bool isVertical)
        {
            // A vertical flip maps y to 2c−y around the center c of the fold base rectangle, so
            // with c = 500 a point at y = 200 moves to 800; a horizontal flip does the same with
            // x.
            var flipTransform = isVertical ? new Matrix2d(1, 0, 0, -1, 0, 2 * room.FoldBaseRect.Center.Y) :
                new Matrix2d(-1, 0, 0, 1, 2 * room.FoldBaseRect.Center.X, 0);

            // Walls of the room and doors and windows of its layer are updated inside the same
            // command, so the flip and its follow-ups are undone together.
            using (var c = room.Model.CommandMgr.Start())
            {
                room.Transform(flipTransform);
                room.UpdateWall(true, true);
                (room.Parent as ILayer).UpdateDoorWindow(true);
                room.Model.CommandMgr.Commit(false);
            }

            ModelView.Invalidate();
        }

        protected void StartProjectInfoActivity()
        {
            var intent = ProjectInfoActivity.CreateIntent(this, Project.Id);
            StartActivityForResult(intent, Requests.PROJECT_INFO_REQUEST);
        }

        /// <summary>
        /// The click is logged before the sign-in check, so it is recorded even when the device
        /// list never opens.
        /// </summary>
        protected void StartBleActivity()
        {
            this.LogClickEvent("bluetooth_button");

            LoginForAction(() =>
            {
                var intent = BleDeviceListActivity.CreateIntent(this);
                StartActivity(intent);
            });
        }

        /// <summary>
        /// Tile patterns and multi-products are left out of the legend choices; the chosen legend
        /// comes back with LEGEND_SELECT_REQUEST.
        /// </summary>
        protected void StartLegendSelectActivity()
        {
            var products = ModelContext.GetEstimateArea().AssignedProducts.
                Where(p => !(p is ITilePattern) && !(p is IMultiProduct)).ToList();
            var intent = LegendSelectActivity.CreateIntent(this, products);
            StartActivityForResult(intent, Requests.LEGEND_SELECT_REQUEST);
        }

        //显示房间尺寸对话框
        protected void ShowRoomBySizeDialog()
        {
            // The name is allocated before the dialog opens, and AddRoomBySize later uses the
            // dialog's label as given.
            var roomName = ModelContext.AllocateRoomName(GetString(Resource.String.room));
            RoomBySizeDialogFragment.Create(this, dialog =>
            {
                AddRoomBySize(dialog.DataContext);
                dialog.Dismiss();
            },
            roomName)
            .Show(SupportFragmentManager, string.Empty);
        }

        protected void StartOptimizeActivity()
        {
            var intent = OptimizeActivity.CreateIntent(this, Project.Id);
            StartActivity(intent);
        }

        /// <summary>
        /// Goes through the review launcher, so the review prompt appears after returning from the
        /// report.
        /// </summary>
        protected void StartReportActivity()
        {
            LoginForAction(() =>
            {
                var intent = ReportActivity.CreateIntent(
                    this,
                    Project.Id);
                _showAppReviewLuancher.Launch(intent);
            });
        }

        protected void StartQuotationActivity()
        {
            LoginForAction(() =>
            {
                var intent = QuotationActivity.CreateIntent(this, Project.Id);
                StartActivity(intent);
            });
        }

        protected void ShareProjectFile()
        {
            LoginForAction(() =>
            {
                // The helper may return no intent; in that case nothing is launched.
                var intent = Utils.DiagramHelper.ShareDiagramFileIntent(Project, this);
                if (null != intent)
                {
                    _showAppReviewLuancher.Launch(intent);
                }
            });
        }

        /// <summary>
        /// Async void entry point for menu handlers; the work is in DoExportDxfAsync.
        /// </summary>
        protected async void ExportDxfAsync()
        {
            await DoExportDxfAsync();
        }

        /// <summary>
        /// A busy overlay covers the screen during export and is dismissed before the result is
        /// checked; a null intent shows an error dialog, otherwise the intent goes through the
        /// review launcher.
        /// </summary>
        private async Task DoExportDxfAsync()
        {
            var message = GetString(Resource.String.exporting_please_wait);
            AndHUD.Shared.Show(this, message, -1, MaskType.Black);

            var intent = await Utils.DiagramHelper.GetExportDxfIntentAsync(this, Project, ModelContext);

            AndHUD.Shared.Dismiss();

            if (intent == null)
            {
                MessageDialogFragment.Create(this,
                    GetString(Resource.String.export_error),
                    GetString(Resource.String.please_try_later),
                    d =>
                    {
                        d.Dismiss();
                    }
                    ).Show(SupportFragmentManager, string.Empty);
                return;
            }

            _showAppReviewLuancher.Launch(intent);
        }

        protected void StartProjectSettingActivity()
        {
            var intent = ProjectSettingsActivity.CreateIntent(this, Project.Id);
            StartActivityForResult(intent, Requests.PROJECT_SETTING_REQUEST);
        }

        protected void StartThreeDActivity()
        {
            var intent = Gartatec.Fep.Drawing3D.Model3dActivity.CreateIntent(this, Project.Id);
            StartActivity(intent);
        }


        /// <summary>
        /// The shape is passed as an IWallUnit to the opening detail dialog; closing it only
        /// dismisses.
        /// </summary>
        protected void StartOpeningDetailActivity(IShape shape)
        {
            OpeningDetailDialogFragment.Create(this, ModelContext, shape as IWallUnit, false, false, d => d.Dismiss())
               .Show(SupportFragmentManager, string.Empty);
        }

        protected void StartAssignShapeActivtiy(IShape shape)
        {
            // Opens product assignment for the shape with the current model.
            var intent = AssignShapeActivity.CreateIntent(this, this.FepModel, shape);
            StartActivity(intent);
        }

        protected void StartNoteDetailsActivity(IShape shape)
        {
            var intent = Fep.ShapeDetails.NoteDetailsActivity.CreateIntent(this, ModelContext, shape);
            StartActivity(intent);
        }

        protected void StartWorkSheetActivity()
        {
            LoginForAction(() =>
            {
                var intent = WorkSheetActivity.CreateIntent(this, Project.Id);
                StartActivity(intent);
            });
        }
        #endregion

        /// <summary>
        /// Each item logs its own click event first; four of them open a help page in
        /// WebViewActivity with a localized title, and the email item composes a support email
        /// instead.
        /// </summary>
        protected void OnHelpMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.help_quick_start_video:
                    this.LogClickEvent("help_quick_start_video_menu");
                    ShowHelpWebView("https://help.example/kb/articles/mobile-navigation-video",
                        GetString(Resource.String.quick_start_video));
                    break;
                case Resource.Id.help_quick_start_guide:
                    this.LogClickEvent("help_quick_start_guide_menu");
                    ShowHelpWebView("https://help.example/kb/articles/phone-quickstart-guide",
                        GetString(Resource.String.quick_start_guide));
                    break;
                case Resource.Id.help_search_knowledge:
                    this.LogClickEvent("help_search_knowledge_menu");
                    ShowHelpWebView("https://help.example/kb/articles/table-of-contents",
                        GetString(Resource.String.app_help_knowledge_base_internet_required));
                    break;
                case Resource.Id.help_report_an_issue:
                    this.LogClickEvent("help_report_an_issue_menu");
                    ShowHelpWebView("https://help.example/newticket",
                        GetString(Resource.String.report_an_issue));
                    break;
                case Resource.Id.help_email_us_your_question:
                    this.LogClickEvent("help_email_us_your_question_menu");
                    ShareHelper.SendSupportEmail(this);
                    break;
                default:
                    break;
            }
        }

        protected void ShowHelpWebView(string url, string title)
        {
            var intent = WebViewActivity.CreateIntent(this, url, title);
            StartActivity(intent);
        }

        /// <summary>
        /// Dispatch by shape type. Floor lines and arcs act only when their grandparent is a room,
        /// a stairway is handled through its first unit and does nothing without units, and any
        /// other type shows nothing.
        /// </summary>
        protected void ShowShapeDetailDialog(IShape shape)
        {
            switch (shape.ShapeType)
            {
                case ShapeType.Door:
                case ShapeType.Window:
                    ShowOpeningActions(shape);
                    break;
                case ShapeType.WallLayer:
                    ShowWallLayerActions(shape);
                    break;
                case ShapeType.FloorLine:
                case ShapeType.FloorArc:
                    if (shape.Parent.Parent is IRoom)
                    {
                        ShowWallActions(shape);
                    }
                    break;
                case ShapeType.Room:
                    ShowRoomActions(shape);
                    break;
                case ShapeType.Elevation:
                    ShowElevationActions(shape);
                    break;
                case ShapeType.StairUnit:
                    ShowStairWayActions(shape as IStairUnit);
                    break;
                case ShapeType.Stairway:
                    var firstUnit = (shape as IStairway).Units.FirstOrDefault();
                    if (firstUnit != null)
                    {
                        ShowStairWayActions(firstUnit);
                    }
                    break;
                case ShapeType.Dimensioning:
                case ShapeType.TopDimensioning:
                    ShowDimensionActions(shape);
                    break;
                case ShapeType.Note:
                case ShapeType.TopNote:
                    ShowNoteActions(shape);
                    break;
                case ShapeType.DrawImage:
                    ShowDrawImageActions(shape);
                    break;
                case ShapeType.Handwriting:
                case ShapeType.TopHandwriting:
                    ShowHandWritingActions(shape);
                    break;
                default:
                    break;
            }
        }

        protected void ToggleShapeActive(ITopLevelShape shape)
        {
            // The tool manager's host is this activity, set in InitParameters, cast to
            // IModelToolHost to reach the model context.
            var host = ToolManager.Host as IModelToolHost;
            using (var c = host.ModelContext.Model.CommandMgr.Start())
            {
                shape.IsActive = !shape.IsActive;
                // The shape's usage is marked dirty inside the command, so estimates see the active
                // state change and undo reverts it.
                FepShape.NotifyShapeUsageDirty(shape, null);
                host.ModelContext.Model.CommandMgr.Commit(false);
            }
        }

        /// <summary>
        /// The room dialog reports a choice; each branch dismisses first and then opens the detail,
        /// assignment, resize, delete, template or floor-condition action.
        /// </summary>
        protected virtual void ShowRoomActions(IShape shape)
        {
            RoomActionsDialogFragment
                .Create(this, ToolManager, ShapeManager, shape as IRoom, (d, type) =>
                {
                    d.Dismiss();
                    switch (type)
                    {
                        case RoomActionsDialogFragment.Type.Detail:
                            TapRoomDetailsItem(shape);
                            break;
                        case RoomActionsDialogFragment.Type.AssignItem:
                            StartAssignShapeActivtiy(shape);
                            break;
                        case RoomActionsDialogFragment.Type.Resize:
                            TapRoomEditItem(shape);
                            break;
                        case RoomActionsDialogFragment.Type.PhotoCleared:
                            // Marking the model modified makes the cleared photos part of the
                            // next autosave.
                            FepModel.Modified = true;
                            ModelView.Invalidate();
                            break;
                        case RoomActionsDialogFragment.Type.DeleteRoom:
                            DiagramViewModel.DeleteShape(shape);
                            break;
                        case RoomActionsDialogFragment.Type.SaveTemplate:
                            ShowSaveAsTemplateDialog(shape);
                            break;
                        case RoomActionsDialogFragment.Type.FloorCondition:
                            this.LogClickEvent("shape_actions_room_floor_condition");
                            ShowFloorCondition(shape);
                            break;
                    }
                })
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// The dialog's one callback dismisses it and opens the opening detail dialog for the same
        /// shape.
        /// </summary>
        protected virtual void ShowOpeningActions(IShape shape)
        {
            OpeningActionsDialogFragment
               .Create(this, ToolManager, ShapeManager, shape, d =>
               {
                   d.Dismiss();

                   StartOpeningDetailActivity(shape);
               })
               .Show(SupportFragmentManager, string.Empty);
        }

        protected virtual void ShowWallLayerActions(IShape shape)
        {
            WallLayerActionsDialogFragment
                .Create(this, ToolManager, ShapeManager, shape as IWall)
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Opens the wall details for the wall that the floor line belongs to.
        /// </summary>
        protected virtual void ShowWallActions(IShape shape)
        {
            var line = shape as IFloorLine;
            var wall = line.Wall;
            TapWallDetailsItem(wall);
        }

        /// <summary>
        /// Elevation choices: details, a cleared product assignment that calls the refresh hook, or
        /// saving as a template; other choices only dismiss.
        /// </summary>
        protected virtual void ShowElevationActions(IShape shape)
        {
            ElevationActionsDialogFragment
                .Create(this, ToolManager, ShapeManager, shape as IElevation, (d, type) =>
                {
                    d.Dismiss();
                    if (type == ElevationActionsDialogFragment.Type.Detail)
                    {
                        TapElevationDetailsItem(shape);
                    }
                    else if (type == ElevationActionsDialogFragment.Type.AssignProductCleared)
                    {
                        RefreshAndClearAssignedProduct();
                    }
                    else if (type == ElevationActionsDialogFragment.Type.SaveTemplate)
                    {
                        ShowSaveAsTemplateDialog(shape);
                    }
                })
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Stair units and whole stairways both end here, because ShowShapeDetailDialog turns a
        /// stairway into its first unit.
        /// </summary>
        protected virtual void ShowStairWayActions(IStairUnit stairUnit)
        {
            StairwayActionsDialogFragment.Create(this, ToolManager, ShapeManager, stairUnit)
                .Show(SupportFragmentManager, string.Empty);
        }

        protected virtual void ShowDimensionActions(IShape shape)
        {
            DimensionActionsDialogFragment
                .Create(this, ToolManager, ShapeManager, shape as IDimensioning)
                .Show(SupportFragmentManager, string.Empty);
        }

        protected virtual void ShowNoteActions(IShape shape)
        {
            NoteActionsDialogFragment
                .Create(this, ToolManager, ShapeManager, shape as INote, d =>
                {
                    d.Dismiss();
                    StartNoteDetailsActivity(shape);
                })
                .Show(SupportFragmentManager, string.Empty);
        }

        protected virtual void ShowDrawImageActions(IShape shape)
        {
            DrawImageActionsDialogFragment.Create(this, ToolManager, ShapeManager, shape as IDrawImage)
               .Show(SupportFragmentManager, string.Empty);
        }

        protected virtual void ShowHandWritingActions(IShape shape)
        {
            HandWritingActionsDialogFragment.Create(this, ToolManager, ShapeManager, shape as IHandwriting)
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// The details dialog edits the wall against the model; closing it only dismisses.
        /// </summary>
        protected void TapWallDetailsItem(IShape shape)
        {
            WallDetailsDialogFragment
                .Create(this, ModelContext.Model, shape as IWall, d =>
                {
                    d.Dismiss();
                })
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Logs the room update when the dialog is confirmed, then closes it.
        /// </summary>
        protected void TapRoomDetailsItem(IShape shape)
        {
            RoomDetailDialogFragment
                .Create(this, d =>
                {
                    FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.UpdateRoom);
                    d.Dismiss();
                },
                ModelContext, shape as IRoom, false, false, false)
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Only the two flip choices act, vertical and horizontal; any other choice just closes the
        /// dialog.
        /// </summary>
        protected void TapRoomEditItem(IShape shape)
        {
            RoomResizeActionsDialogFragment.Create(
                this,
                ToolManager,
                ShapeManager,
                shape as IRoom,
                (d, type) =>
                {
                    d.Dismiss();
                    switch (type)
                    {
                        case RoomResizeActionsDialogFragment.Type.FlipVertical:
                            FlipRoom(shape as IRoom, true);
                            break;
                        case RoomResizeActionsDialogFragment.Type.FlipHorizontal:
                            FlipRoom(shape as IRoom, false);
                            break;
                    }
                }
            )
            .Show(SupportFragmentManager, string.Empty);
        }

        protected void TapProductItem(IShape shape)
        {
            StartAssignShapeActivtiy(shape);
        }

        /// <summary>
        /// The room's plan regions are copied into a list passed to the pushed tool; the current
        /// tool restores its state first.
        /// </summary>
        protected void SetPatternPosition(IRoom room)
        {
            List<FepModel.IPlanRegion> regions = new List<FepModel.IPlanRegion>();
            regions.AddRange(room.GetPlanRegions());
            ToolManager.CurrentTool.TryRestoreState();
            ToolManager.Push(typeof(SetPatternPositionTool), regions);
        }

        /// <summary>
        /// Pushes the rotate tool for the shape on top of the current tool.
        /// </summary>
        protected void RotateShape(IShape shape)
        {
            ToolManager.Push(typeof(RotateTool), shape);
        }

        protected void TapElevationDetailsItem(IShape shape)
        {
            ElevationDetailsDialogFragment.Create(
                    this, this.ModelContext.FepModel, shape as IElevation, false, false, d => d.Dismiss()
                ).Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Opens stair details for one stair unit on the model.
        /// </summary>
        protected void TapStairDetailsItem(IStairUnit shape)
        {
            StairDetailsDialogFragment.Create(
                this, this.ModelContext.Model, shape, false, d => d.Dismiss())
                .Show(SupportFragmentManager, string.Empty);
        }


        /// <summary>
        /// Empty hook for subclasses; it is called after an elevation's assigned products are
        /// cleared and when a stairway with assigned products is deleted.
        /// </summary>
        protected virtual void RefreshAndClearAssignedProduct()
        {
        }

        /// <summary>
        /// Forces a reload before adding, so the save writes the freshly loaded template list with
        /// the new stairway appended.
        /// </summary>
        protected void SaveStairAsTemplate(IStairway stair)
        {
            TemplateManagers.Stairway.ForceLoad();
            TemplateManagers.Stairway.Shapes.Add(stair);
            TemplateManagers.Stairway.Save();
            NotificationHelper.ShowToast(Resource.String.confirm);
        }

        /// <summary>
        /// Same load, add and save sequence as SaveStairAsTemplate, for cutout templates.
        /// </summary>
        protected void SaveCutoutAsTemplate(IElevation cutout)
        {
            TemplateManagers.Cutout.ForceLoad();
            TemplateManagers.Cutout.Shapes.Add(cutout);
            TemplateManagers.Cutout.Save();
            NotificationHelper.ShowToast(Resource.String.confirm);
        }

        protected void ShowSaveAsTemplateDialog(IShape shape)
        {
            SaveTemplateDialogFragment
                .Create(this, shape, dialog =>
                {
                    dialog.Dismiss();
                })
                .Show(SupportFragmentManager, string.Empty);
        }

        protected void ImportPdf()
        {
            // The picker is limited to PDF documents; its result goes through the import launcher
            // registered in OnCreate.
            _pickPdfLuancher.Launch(new[] { "application/pdf" });
        }

        protected virtual void UpdateTitle()
        {
            Title = DiagramTitle();
        }

        //ble(measurement device)
        protected void OnBleConnectionStateChanged(ConnectionState state)
        {
            // Relies on a subclass having assigned BleConnectionView before the first state change
            // arrives.
            BleConnectionView.ConnectionState = state;
        }

        /// <summary>
        /// Runs the action only for a signed-in account. Otherwise the action is dropped here: the
        /// model is saved and the login tip is shown.
        /// </summary>
        public void LoginForAction(Action action)
        {
            if (M2AccountHelper.IsLogined())
            {
                action?.Invoke();
            }
            else
            {
                // A sign-in leaves the guest's project for the account's list, which takes in the
                // guest's saved files: the edits are saved first.
                Save();
                LoginHelper.ShowLoginTip(this);
            }
        }

        /// <summary>
        /// Returns null when the view model has no context, after reporting it to App Center with
        /// the M2 id and project id and showing the dialog that finishes the activity.
        /// </summary>
        private Fep.ViewModels.ModelContext GetModelContext()
        {
            var context = DiagramViewModel.ModelContext;
            if (context == null)
            {
                // show error dialog to inform user
                Crashes.TrackError(new ArgumentNullException("Diagram : modelcontext is null,M2 id:" + M2Client.Instance.M2Id + ",Project id : " + DiagramViewModel.ProjectId));
                ShowLoadFailedDialog();
            }
            return context;
        }

        /// <summary>
        /// Same pattern as GetModelContext, applied to the project info: a missing project is
        /// reported, the failure dialog is shown, and null is returned.
        /// </summary>
        private ProjectInfo GetProject()
        {
            var project = DiagramViewModel.Project;
            if (project == null)
            {
                Crashes.TrackError(new ArgumentNullException("Diagram : project info is null,M2 id:" + M2Client.Instance.M2Id + ",Project id : " + DiagramViewModel.ProjectId));
                ShowLoadFailedDialog();
            }
            return project;
        }

        /// <summary>
        /// Confirming the dialog finishes the activity; Finish saves only when a model exists and
        /// is marked modified.
        /// </summary>
        private void ShowLoadFailedDialog()
        {
            var info = GetString(Resource.String.open_failed);
            MessageDialogFragment.Create(this, GetString(Resource.String.project_info_is_null), info,
                d =>
                {
                    d.Dismiss();
                    this.Finish();
                })
                .Show(SupportFragmentManager, string.Empty);
        }

        /// <summary>
        /// Clears the tool view's tapped shape. A deleted image sets the model view back to full
        /// opacity and stops there. A deleted stairway that still has assigned products calls the
        /// refresh hook.
        /// </summary>
        private void ShapeDeleted(IShape shape)
        {
            ToolView.UnSelectTapShape();
            if (shape is IDrawImage)
            {
                ModelView.Alpha = 1f;
                return;
            }
            var stair = shape as IStairway;
            if (stair != null && stair.GetShapeAssignProduct().Count > 0)
            {
                RefreshAndClearAssignedProduct();
            }
        }

        protected void ShowFloorCondition(IShape shape)
        {
            // Opens the floor-condition form for the shape in an HTML form screen.
            var intent = ShapeHtmlFormViewActivity.CreateIntent(this, shape);
            StartActivity(intent);
        }
    }
}
