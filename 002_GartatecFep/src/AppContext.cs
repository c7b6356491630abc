/*
 * Holds the application-wide singleton that wires up managers, caches and settings, plus a bounded
 * cache of per-project model contexts. The private constructor creates the product, favorite,
 * project and tag managers and the bitmap pools, then links them with event handlers. Initialize
 * must be called with an Android context before anything that reads Context. InitializeUserContext
 * then fixes the account, settings, favorites database and product catalogs, and RunBackgroundTask
 * later syncs license and profile with the cloud and raises events for the UI. ModelContextPool
 * maps project ids to opened model contexts, loading on a miss and evicting an entry once its
 * capacity is reached.
 */
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Droid.App;
using Gartatec.Production;
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Gartatec.Fep.FepModel;
using Gartatec.Fep;
using Gartatec.M2CloudClient;
using Gartatec.Fep.App;
using Gartatec.Measurement;
using Gartatec.ValvoLio.Setting;
using Gartatec.Xmlable;
using Gartatec.Dimensions;
using Gartatec.M2CloudData;
using Gartatec.GeometryLib;
using Gartatec.Utilities;
using Gartatec.Fep.Graphics;
using Gartatec.ValvoLio.Models;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Licenses;
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Drawing;
using Gartatec.Collections;
using Android.Graphics;
using Gartatec.Fep.Views;
using Gartatec.Fep.Projects;
using Gartatec.Droid.Utils;
using System.Collections.Generic;


namespace Gartatec.Fep
{
    /// <summary>
    /// Process-wide singleton reached through Default; the constructor is private, so every caller
    /// shares the same managers, pools and Context.
    /// </summary>
    public class AppContext
    {
        public static readonly AppContext Default = new AppContext();

        /// <summary>
        /// Set while RunBackgroundTask is running, so an overlapping call returns at once instead
        /// of starting a second cloud sync; cleared in that method's finally block.
        /// </summary>
        private bool isBusy;

        /// <summary>
        /// Raised after a background sync completes all of its steps, and whenever UpdateLicense is
        /// called.
        /// </summary>
        public event EventHandler<EventArgs> LicensedUpdated;

        public event EventHandler Logined;

        /// <summary>
        /// Raised by RunBackgroundTask right after the profile sync, before catalogs and settings
        /// are reloaded.
        /// </summary>
        public event EventHandler<EventArgs> ProfileSynced;

        public ProductDatabaseManager ProductDatabaseManager { get; private set; }

        public ProjectManager ProjectManager { get; private set; }

        public FavoriteProductManager FavoriteProductManager { get; private set; }

        public ModelContextPool ProjectPool { get; private set; }

        /// <summary>
        /// The three thumbnail pools each hold up to 512 bitmaps, keyed by diagram data, a string
        /// key or a tile pattern; Clear empties all of them.
        /// </summary>
        public ObjectPool<DiagramThumbnailData, Bitmap> DiagramThumbnailPool { get; private set; }

        public ObjectPool<string, Bitmap> BitmapThumbnailPool { get; private set; }

        public ObjectPool<ITilePattern, Bitmap> PatternThumbnailPool { get; private set; }

        public DiagramThumbnailLoader DiagramThumbnailLoader { get; private set; }

        public BitmapThumbnailLoader BitmapThumbnailLoader { get; private set; }

        public PatternThumbnailLoader PatternThumbnailLoader { get; private set; }

        public TagManager TagManager { get; private set; }

        /// <summary>
        /// Android context supplied by Initialize and null until then, so resource lookups, asset
        /// reads and the diagram thumbnail loader depend on Initialize having run.
        /// </summary>
        public Context Context { get; private set; }

        private AppContext()
        {
            FavoriteProductManager = new FavoriteProductManager();
            ProductDatabaseManager = new ProfileProductDatabaseManager();
            // Whenever the active catalog changes, its id is persisted in Setting and the
            // favorites list is reloaded for that catalog, which keeps favorites scoped per
            // catalog.
            ProductDatabaseManager.CurrentProductDatabaseChanged += (a, b) =>
            {
                Setting.SelectedCatalog = ProductDatabaseManager.SelectedCatalog;
                FavoriteProductManager.Load(ProductDatabaseManager.SelectedCatalog);
            };

            ProjectManager = new ProjectManager();
            // Keeps at most 8 opened project models in memory; see ModelContextPool.Put for how an
            // entry is evicted.
            ProjectPool = new ModelContextPool(8);

            DiagramThumbnailPool = new ObjectPool<DiagramThumbnailData, Bitmap>(512);
            BitmapThumbnailPool = new ObjectPool<string, Bitmap>(512);
            // The bitmap and pattern loaders can be built here because they need only their pools;
            // the diagram loader also needs Context and is created in Initialize.
            BitmapThumbnailLoader = new BitmapThumbnailLoader(BitmapThumbnailPool);

            PatternThumbnailPool = new ObjectPool<ITilePattern, Bitmap>(512);
            PatternThumbnailLoader = new PatternThumbnailLoader(PatternThumbnailPool);

            TagManager = new TagManager();

            // Tags are reloaded every time the project list is loaded, so tag data follows the
            // current project set.
            ProjectManager.Loaded += (s, e) =>
            {
                TagManager.Load();
            };
        }

        /// <summary>
        /// Drops the cached project list, opened models and all thumbnails; the guest fallback
        /// calls it before switching accounts so data from the previous account does not stay in
        /// memory.
        /// </summary>
        public void Clear()
        {
            ProjectManager.Projects?.Clear();
            ProjectPool.Clear();
            DiagramThumbnailPool.Clear();
            BitmapThumbnailPool.Clear();
            PatternThumbnailPool.Clear();
        }

        /// <summary>
        /// Must run once with the application context before any user-dependent setup. Context is
        /// stored first because the diagram thumbnail loader and InitializeFepSettings read it.
        /// </summary>
        public void Initialize(Context context)
        {
            Context = context;
            DiagramThumbnailLoader = new DiagramThumbnailLoader(Context, DiagramThumbnailPool);
            InitializeFep();
            InitializeFepSettings();
            M2ClientUtil.Initialize(context);

            // Carpet and vinyl layout defaults are written only on the first launch, so later user
            // changes are left untouched.
            if (Setting.IsFirstLaunch)
            {
                InitializeLayoutSettings();
            }
            InitializeSettings();

            // Pattern thumbnails are rendered 100 dip wide, converted to pixels for the device
            // density.
            PatternThumbnailLoader.PatternSize = DeviceUtil.Dip2Px(Context, 100f);
        }

        /// <summary>
        /// Refreshes the catalog list, restores the catalog selected in an earlier session from
        /// Setting, then loads that catalog.
        /// </summary>
        public void LoadProducts()
        {
            ProductDatabaseManager.GetAll();
            ProductDatabaseManager.SelectedCatalog = Setting.SelectedCatalog;
            ProductDatabaseManager.Load();
        }

        /// <summary>
        /// Registers the shape factory, worksheet factory, selection controller and shape extenders
        /// that the drawing model uses to create and edit shapes, and routes product name
        /// localization through Context.
        /// </summary>
        private void InitializeFep()
        {
            XmlableFactory.InitAssemblyXmlalbe<IShape>();
            FepShapeSettingCache fepShapeSetting = null;
            FepShape.Initialize(fepShapeSetting);
            Shape.Factory = FepShapeFactory.Instance;
            LayerContext.SelectionController = new M2LayerSelectionController();
            WorkSheetFactory.Instance = new M2WorkSheetFactory();

            ProjectHelper.RegisterModelCreateEvent();
            ProductLocalization.LocalizationFunction = (s) =>
            {
                return ProductUtils.FormatBoxName(Context, s);
            };

            ShapeExtenderManager.RegisterExtender(typeof(INote), new NoteExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IDimensioning), new DimensionExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IDrawImage), new ImageExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IHandwriting), new HandWritingExtender());
        }

        /// <summary>
        /// Prepares the signed-in or guest user. The guest fallback runs first so an account id is
        /// in place before it is used for analytics, profile settings and the favorites database
        /// path; product catalogs are loaded last.
        /// </summary>
        public void InitializeUserContext()
        {
            InitGuestAccount();

            string m2id = M2Client.Instance.M2Id;
            FirebaseAnalyticsHelper.SetUserId(m2id);

            M2Client.Instance.ProfileMgr.LoadSettings();
            SetLengthUnit();

            TemplateHelper.InitializeTemplateInstancePath();

            // Favorites live in a per-account file under the client root; the id is lowercased and
            // trimmed, so an id of " AB12 " gives root/ab12/data.db2.
            var dbPath = System.IO.Path.Combine(M2ClientUtil.GetRootPath(), m2id.ToLower().Trim());
            dbPath = System.IO.Path.Combine(dbPath, "data.db2");
            FavoriteProductManager.Connect(dbPath);

            LoadProducts();
        }

        /// <summary>
        /// Acts only when no account id is set: it clears caches, switches to the default account
        /// and reloads that account's id data.
        /// </summary>
        private void InitGuestAccount()
        {
            //if not login,switch to guest account
            if (string.IsNullOrEmpty(Gartatec.M2CloudClient.M2Client.Instance.M2Id))
            {
                this.Clear();
                M2AccountHelper.SwitchDefaultAccount();

                Gartatec.M2CloudClient.M2Client.Instance.ReloadM2IdData();
                // The bundled sample catalog is imported at most once in guest mode, tracked by a
                // persisted flag.
                if (!Setting.SampleCatalogImportedInGuest)
                {
                    this.CheckProductDatabase();
                    Setting.SampleCatalogImportedInGuest = true;
                }
            }
        }

        private void InitializeSettings()
        {
            // Markup and highlighter are forced visible on every start, whatever was saved, before
            // the view option is handed to the drawer manager.
            ViewOption viewOption = Setting.ViewOption;
            viewOption.MarkupVisible = true;
            viewOption.HighlighterVisible = true;
            DrawerManager.ViewOption = viewOption;
        }

        /// <summary>
        /// Applies measurement settings and seeds the defaults used when new layers, walls and
        /// doors are created. Lengths pass through Length.FromMeter so they are stored in the
        /// model's internal unit, for example walls 2.8 m high and doors 2.0 m high.
        /// </summary>
        private void InitializeFepSettings()
        {
            new MeasureSetting().ApplyOnApplication();

            FepShapeSettings.CurrentInstance.DefaultLayerName = Context.Resources.GetString(Resource.String.floor_plan_default_name);
            FepShapeSettings.CurrentInstance.DefaultLayerSize = new Gartatec.GeometryLib.Size2d(200 * 1000, 200 * 1000);
            FepShapeSettings.CurrentInstance.DefaultWallHeight = new Gartatec.Measurement.PrecisionDouble(Gartatec.Dimensions.Length.FromMeter(2.8).Value);
            FepShapeSettings.CurrentInstance.DefaultWallThickness = new Gartatec.Measurement.PrecisionDouble(Gartatec.ValvoLio.Setting.Setting.DefaultWallThickness);
            FepShapeSettings.CurrentInstance.DefaultDoorStyle = Setting.DefaultDoorStyle;
            FepShapeSettings.CurrentInstance.DefaultDoorWidth = new PrecisionDouble(Setting.DefaultDoorWidth);
            FepShapeSettings.CurrentInstance.DefaultDoorHeight = new PrecisionDouble(Gartatec.Dimensions.Length.FromMeter(2.0).Value);


            // The persisted length unit is applied last so that measurement formatting follows it.
            Gartatec.Dimensions.Length.Unit = Setting.LengthUnit;
            Gartatec.Measurement.MeasureHelper.SetMeasurementByUnit(Gartatec.Dimensions.Length.Unit);
        }

        private void InitializeLayoutSettings()
        {
            Gartatec.Fep.FepModel.FepShapeSettings.CurrentInstance.CarpetLayoutSetting.SpeedOption = Gartatec.Fep.FepModel.RollEstSpeedOption.BestResult;
            Gartatec.Fep.FepModel.FepShapeSettings.CurrentInstance.CarpetLayoutSetting.MarginOption = Gartatec.Fep.FepModel.RollEstMargin.BothMargin;
            Gartatec.Fep.FepModel.FepShapeSettings.CurrentInstance.VinylLayoutSetting.SpeedOption = Gartatec.Fep.FepModel.RollEstSpeedOption.BestResult;
            Gartatec.Fep.FepModel.FepShapeSettings.CurrentInstance.VinylLayoutSetting.MarginOption = Gartatec.Fep.FepModel.RollEstMargin.BothMargin;
        }

        /// <summary>
        /// async void, so callers can neither await it nor see its errors. It runs only when signed
        /// in and not already running. The license update is awaited before the try block; the
        /// remaining steps run in order, and any exception inside the try silently ends the
        /// sequence, so LicensedUpdated is raised only when every step succeeded.
        /// </summary>
        public async void RunBackgroundTask()
        {
            if (this.isBusy)
            {
                return;
            }

            if (!M2AccountHelper.IsLogined())
            {
                return;
            }

            this.isBusy = true;
            await M2ClientHelper.UpdateLicenseAsync();
            try
            {
                await M2ClientHelper.TryActivateLicenseAsync();
                await M2ClientHelper.SyncProfileAsync();
                this.ProfileSynced?.Invoke(this, EventArgs.Empty);

                LoadSettingForThirdPartyMember();
                // Catalogs are checked and reloaded after the profile sync so that cloud changes
                // to the catalog list are picked up.
                CheckProductDatabase();
                ProductDatabaseManager.Load();

                SurveyHelper.UploadToCloudFromLocal();
                ProductUtils.LoadDefaultTilePatterns(Context, "TilePattenTemplate.m2pdb");
                this.LicensedUpdated?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception)
            {
            }
            finally
            {
                this.isBusy = false;
            }
        }

        /// <summary>
        /// Takes the first setting meta whose id contains "fepModel". Settings are reloaded and the
        /// length unit reapplied only for a user who is not a third-party admin, and only when that
        /// meta is owned by another account, so the shared settings override the local ones.
        /// </summary>
        private void LoadSettingForThirdPartyMember()
        {
            ICloudSyncMeta fepSettingTag = M2Client.Instance.ProfileMgr.LoadSettingMeta()
            .FirstOrDefault(m => m.Id.Contains("fepModel"));

            if (!M2Client.Instance.CloudIsThirdPartyAdmin && fepSettingTag != null && !M2Client.Instance.M2Id.Equals(fepSettingTag.Owner))
            {
                M2Client.Instance.ProfileMgr.LoadSettings();
                SetLengthUnit();
            }
        }

        /// <summary>
        /// When the profile has no catalog that is not marked deleted, imports the default catalog
        /// bundled in the app assets and saves its metadata, so the user always ends up with at
        /// least one catalog.
        /// </summary>
        public void CheckProductDatabase()
        {
            //no catalog in cloud
            if (M2Client.Instance.ProfileMgr.ProductDBs.Where(m => !m.CloudSyncMeta.IsDeleted).ToList().Count == 0)
            {
                //import default catalog
                string defaultCatalogFileName = "Imperial.m2pdb";
                System.IO.Stream s = this.Context.Assets.Open(defaultCatalogFileName);
                IProductDBMetas defaultCatalogInCloud = M2Client.Instance.ProfileMgr.ImportProductDB(s);
                M2Client.Instance.ProfileMgr.SaveProductDBMetas(defaultCatalogInCloud.CloudSyncMeta.Id, true);
            }
        }

        /// <summary>
        /// Asks the cloud client for the page address and opens it in a browser; any failure while
        /// resolving or opening it shows a toast instead of throwing.
        /// </summary>
        public void GoToM2Cloud()
        {
            string urlAddress = "https://cloud.example/";
            M2CloudSpecifyUrl specifyUrl = new M2CloudSpecifyUrl(string.Empty, urlAddress, string.Empty, true);
            try
            {
                string url = M2Client.Instance.CloudGetSpecifyUrlValue(specifyUrl, null);
                WebHelper.OpenUrl(Android.App.Application.Context, url);
            }
            catch (Exception)
            {
                NotificationHelper.ShowToast(Resource.String.failed_post_action);
            }
        }

        /// <summary>
        /// Adds the product to favorites under the currently selected catalog. A pair of catalog id
        /// and product id that is already in the list is not added again.
        /// </summary>
        public void AddToFavorite(IProduct product)
        {
            FavoriteProductInfo fpi = new FavoriteProductInfo
            {
                ProductId = product.FepID,
                CatalogId = this.ProductDatabaseManager.SelectedCatalog,
            };
            var item = this.FavoriteProductManager.FavoriteProducts.FirstOrDefault(p => p.CatalogId == fpi.CatalogId && p.ProductId == fpi.ProductId);
            if (item == null)
            {
                this.FavoriteProductManager.Add(fpi);
            }
        }

        /// <summary>
        /// Maps a list position to a project and returns its model context, loading it into the
        /// pool on a miss. position must be a valid index into Projects, and the Default instance
        /// is used even when this is called on another one.
        /// </summary>
        public ModelContext GetModelContext(int position)
        {
            ProjectInfo projectInfo = Default.ProjectManager.Projects[position];
            return Default.ProjectPool.Get(projectInfo.Id);
        }

        /// <summary>
        /// Maps the default length unit setting onto a Dimensions unit family: for example,
        /// Centimeter, Meter and Millimeter all become Metric, FeetInch becomes Imperial, and any
        /// unlisted value falls back to Metric. The result is applied globally and persisted.
        /// </summary>
        public void SetLengthUnit()
        {
            Gartatec.Dimensions.Units unit;
            switch (FepShapeSettings.DefaultMeasureSetting.LengthUnitSetting)
            {
                case LengthUnit.Centimeter:
                    unit = Dimensions.Units.Metric; break;
                case LengthUnit.FeetInch:
                    unit = Dimensions.Units.Imperial; break;
                case LengthUnit.Inch:
                    unit = Dimensions.Units.ImperialInches; break;
                case LengthUnit.Meter:
                    unit = Dimensions.Units.Metric; break;
                case LengthUnit.Millimeter:
                    unit = Dimensions.Units.Metric; break;
                case LengthUnit.Feet:
                    unit = Dimensions.Units.ImperialFeet; break;
                case LengthUnit.Yard:
                    unit = Dimensions.Units.Metric; break;
                default:
                    unit = Dimensions.Units.Metric; break;
            }

            Gartatec.Dimensions.Length.Unit = unit;
            Setting.LengthUnit = unit;
        }

        /// <summary>
        /// These two let other code raise LicensedUpdated or Logined without running a sync.
        /// </summary>
        public void UpdateLicense()
        {
            this.LicensedUpdated?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyLogined()
        {
            this.Logined?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Bounded cache from project id to an opened ModelContext, used as AppContext.ProjectPool; a
    /// lookup miss loads the project from storage.
    /// </summary>
    public class ModelContextPool
    {
        readonly int _capacity;

        Dictionary<string, ModelContext> _dictionary = new Dictionary<string, ModelContext>();

        /// <summary>
        /// Capacity must be positive; zero or a negative value throws ArgumentOutOfRangeException.
        /// </summary>
        public ModelContextPool(int capacity)
        {
            if (capacity <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(capacity));
            }

            this._capacity = capacity;
        }

        /// <summary>
        /// Null or empty ids and null contexts are ignored. An id that is already present is
        /// replaced in place without eviction. Otherwise, when the pool is full, the first entry in
        /// the dictionary's enumeration order is removed, so with capacity 8 and 8 entries, adding
        /// a ninth id leaves the count at 8.
        /// </summary>
        public void Put(string projectId, ModelContext modelContext)
        {
            if (string.IsNullOrEmpty(projectId) || modelContext == null)
            {
                return;
            }

            if (_dictionary.ContainsKey(projectId))
            {
                _dictionary[projectId] = modelContext;
                return;
            }

            if (_dictionary.Count >= _capacity)
            {
                var firstKey = _dictionary.First().Key;
                _dictionary.Remove(firstKey);
            }

            _dictionary[projectId] = modelContext;
        }

        /// <summary>
        /// Runs the work on the thread pool. A context found by Get is re-zoomed to the screen and
        /// yields true. Get already tries a synchronous load on a miss, so the asynchronous load
        /// below runs only when that failed, and false means the project could not be loaded.
        /// </summary>
        public async Task<bool> LoadAsync(string projectId)
        {
            return await Task.Run(async () =>
            {
                var modelContext = Get(projectId);
                if (modelContext != null)
                {
                    AdjustModelContextCoodinate(modelContext);
                    return true;
                }

                var model = await Gartatec.Fep.Utils.DiagramHelper.LoadProjectAsync(projectId);
                if (model == null)
                {
                    return false;
                }

                modelContext = this.InitDiagramModelContext(model);
                this.Put(projectId, modelContext);
                return true;
            });
        }

        /// <summary>
        /// Creates a new project through the project manager, whose result pairs the model with its
        /// ProjectInfo. It then copies the app-wide measure defaults into the project and caches
        /// the context under the new id.
        /// </summary>
        public ProjectInfo Add(string name)
        {
            var newModel = AppContext.Default.ProjectManager.AddNew(name, null);
            var projectInfo = newModel.Item2;
            Size2d maxSize = new Size2d(Com.Pelvizo.Utilcode.Util.ScreenUtils.ScreenWidth, Com.Pelvizo.Utilcode.Util.ScreenUtils.ScreenHeight);
            var modelContext = new ModelContext(newModel.Item1, maxSize, typeof(LayerContext));
            SetProjectMeasureSetting(modelContext.FepModel);
            Put(projectInfo.Id, modelContext);
            return projectInfo;
        }

        private void SetProjectMeasureSetting(IFepModel model)
        {
            var projMeasureSetting = model.PrjMeasureSetting;

            projMeasureSetting.MeasureSystemSetting = FepShapeSettings.DefaultMeasureSetting.MeasureSystemSetting;
            projMeasureSetting.LengthUnitSetting = FepShapeSettings.DefaultMeasureSetting.LengthUnitSetting;
            projMeasureSetting.LengthPrecisionSetting = FepShapeSettings.DefaultMeasureSetting.LengthPrecisionSetting;
            projMeasureSetting.AreaUnitSetting = FepShapeSettings.DefaultMeasureSetting.AreaUnitSetting;
            projMeasureSetting.AreaPrecisionSetting = FepShapeSettings.DefaultMeasureSetting.AreaPrecisionSetting;
            projMeasureSetting.VolumeUnitSetting = FepShapeSettings.DefaultMeasureSetting.VolumeUnitSetting;
            projMeasureSetting.VolumePrecisionSetting = FepShapeSettings.DefaultMeasureSetting.VolumePrecisionSetting;
        }

        /// <summary>
        /// Returns the cached context or loads it synchronously. An empty id or a failed load is
        /// reported to crash tracking and yields null, so callers must handle null.
        /// </summary>
        public ModelContext Get(string projectId)
        {
            if (string.IsNullOrEmpty(projectId))
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(new ArgumentNullException("project id is null"));
                return null;
            }
            _dictionary.TryGetValue(projectId, out ModelContext modelContext);

            if (modelContext == null)
            {
                if (LoadModelContext(projectId))
                {
                    _dictionary.TryGetValue(projectId, out modelContext);
                }
                else
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(new Java.Lang.NullPointerException("can't load modelcontext,M2id :" + M2Client.Instance.M2Id + ",Project id : " + projectId));
                }
            }

            return modelContext;
        }

        public void Clear()
        {
            _dictionary?.Clear();
        }

        /// <summary>
        /// Loads the project from storage, wraps it in a fresh context and caches it; returns false
        /// when either step yields null.
        /// </summary>
        private bool LoadModelContext(string projectId)
        {
            var model = Gartatec.Fep.Utils.DiagramHelper.LoadProject(projectId);
            if (model == null)
            {
                return false;
            }

            var modelContext = this.InitDiagramModelContext(model);
            if (modelContext == null)
            {
                return false;
            }

            Put(projectId, modelContext);
            return true;
        }

        /// <summary>
        /// An empty layer is scaled so that 10 meters of model length fits the screen. For example,
        /// if 10 m maps to 2000 device units on a 1080x1920 screen, zoom = min(1080/2000,
        /// 1920/2000) = 0.54. A layer that has shapes is zoomed to fit them with an 8 dp margin.
        /// </summary>
        private void AdjustModelContextCoodinate(ModelContext modelContext)
        {
            Size2d maxSize = new Size2d(Com.Pelvizo.Utilcode.Util.ScreenUtils.ScreenWidth, Com.Pelvizo.Utilcode.Util.ScreenUtils.ScreenHeight);

            if (modelContext.SelectedLayer.Layer is IFepLayer layer && layer.IsTopShapesEmpty)
            {
                Coordinate coordinate = new Coordinate();
                double logicalToDevice = coordinate.LogicalToDevice(Gartatec.Dimensions.Length.FromMeter(10).Value);
                float zoom = (float)Math.Min(maxSize.Width / logicalToDevice, maxSize.Height / logicalToDevice);
                modelContext.SelectedLayer.Coordinate.Scale = zoom;
            }
            else
            {
                int margin = Com.Pelvizo.Utilcode.Util.ConvertUtils.Dp2px(8);
                modelContext.SelectedLayer.ZoomToFit((int)maxSize.Width, (int)maxSize.Height, margin, true);
            }
        }

        /// <summary>
        /// Marks the freshly loaded model as unmodified, so opening a project does not count as an
        /// edit, then builds a screen-sized context and sets its initial zoom.
        /// </summary>
        private ModelContext InitDiagramModelContext(IModel model)
        {
            model.Modified = false;

            Size2d maxSize = new Size2d(Com.Pelvizo.Utilcode.Util.ScreenUtils.ScreenWidth, Com.Pelvizo.Utilcode.Util.ScreenUtils.ScreenHeight);
            var modelContext = new ModelContext(model, maxSize, typeof(LayerContext));
            AdjustModelContextCoodinate(modelContext);
            return modelContext;
        }
    }
}
