/*
 * Drives importing pages of a PDF into a project. Init resolves or creates the project, gets a
 * file path from the picked uri and counts the pages. When there is at least one page, it also
 * sets up a page-indexed thumbnail pool and a loader whose ImageLoaded event is forwarded to the
 * ImageLoaded live data. Views request thumbnails page by page. Save or SaveAsync then renders the
 * chosen pages at a larger size, imports the images into the model and saves the project.
 * CheckData lets the caller react when a newly created project ended without an import, and
 * OnCleared closes the loader's document.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using AndroidX.Lifecycle;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Collections;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Projects;
using Gartatec.Fep.Utils;
using Gartatec.Fep.ViewModels;
using Gartatec.Graphics;
using Gartatec.M2CloudClient;
using Gartatec.Utilities;
using Com.Lormevik.Pdf;

namespace Gartatec.Fep.App
{
    public class ImportPdfViewModel : AndroidViewModel
    {
        /// <summary>
        /// Pages are rendered at this size for import and at THUMBNAILS_SIZE for thumbnails.
        /// </summary>
        private const int BITMAP_SIZE = 2048;
        private const int THUMBNAILS_SIZE = 150;
        private PdfThumbnailLoader _imageLoader;
        private ObjectPool<int, Bitmap> _thumbnailPool;
        private ProjectInfo _projectInfo;
        private string _path;
        private ModelContext _modelContext;
        private bool _isAddNewDiagram;
        /// <summary>
        /// Set once pages reach the model. Together with _isAddNewDiagram it decides whether
        /// CheckData acts.
        /// </summary>
        private bool _importSuccessed = false;
        
        public int PageCount
        {
            get;
            private set;
        }
        
        public string ProjectId => _projectInfo.Id;
        
        private ProjectManager ProjectManager => AppContext.Default.ProjectManager;
        
        private Context Context => Application as Context;
        
        /// <summary>
        /// Receives the page index of each thumbnail the loader finishes.
        /// </summary>
        public Gartatec.Droid.Lifecycle.CustomMutableLiveData<Java.Lang.Integer> ImageLoaded = new Gartatec.Droid.Lifecycle.CustomMutableLiveData<Java.Lang.Integer>();
        
        public ImportPdfViewModel(Application application) : base(application)
        {
            
        }

        public static ImportPdfViewModel CreateViewModel(IViewModelStoreOwner owner, Application application)
        {
            var factory = new ViewModelProvider.AndroidViewModelFactory(application);
            var provider = new ViewModelProvider(owner, factory);
            return provider.Get(Java.Lang.Class.FromType(typeof(ImportPdfViewModel))) as ImportPdfViewModel;
        }

        protected override void OnCleared()
        {
            base.OnCleared();
            _imageLoader?.Clear();
        }

        public async System.Threading.Tasks.Task<bool> Init(string projectId, Android.Net.Uri uri)
        {
            SetProject(projectId);
            _path = await FileUtil.GetFilePathFromUriAsync(Context, uri);
            PageCount = GetCount(_path, string.Empty);
            if(_projectInfo != null)
            {
                _modelContext = AppContext.Default.ProjectPool.Get(_projectInfo.Id);
            }
            // With zero pages the pool and loader stay null, so GetThumbnailByPageIndex will
            // throw.
            if (PageCount > 0)
            {
                _thumbnailPool = new ObjectPool<int, Bitmap>(PageCount);
                _imageLoader = new PdfThumbnailLoader(_thumbnailPool, _path);
                _imageLoader.ImageLoaded += ImageLoadedEvent;
            }
            // True only when the project, file path, model context and at least one page are all
            // present.
            return _projectInfo != null && _path != null && _modelContext != null && PageCount > 0;
        }

        private void ImageLoadedEvent(object sender, ImageLoadedEventArgs<int> e)
        {
            ImageLoaded.SetValue(e.Id);
        }

        private void SetProject(string projectId)
        {
            // No id means a new project named from a string resource. The flag lets CheckData tell
            // it apart from an existing project.
            if(string.IsNullOrEmpty(projectId))
            {
                string name = Context.GetString(2131820863);
                _projectInfo = AppContext.Default.ProjectPool.Add(name);
                _isAddNewDiagram = true;
            }
            else
            {
                _projectInfo = ProjectManager.LoadProjectInfo(projectId);
            }
        }

        public void CheckData()
        {
            // Acts only for a project created by SetProject when neither Save nor SaveAsync
            // completed.
            if(_isAddNewDiagram && !_importSuccessed)
            {
                ProjectManager.DeleteProject(0);
            }
        }

        public Bitmap GetThumbnailByPageIndex(int index)
        {
            if(_thumbnailPool == null || _imageLoader == null)
            {
                throw new ArgumentNullException("please call Init() method");
            }
            // A miss returns null and starts loading that page. When the load finishes,
            // ImageLoaded carries the index so the view can ask again.
            Bitmap image = _thumbnailPool.Get(index);
            if(image == null)
            {
                _imageLoader.StartLoadImage(index);
            }
            return image;
        }

        public string GetEditPhotoPath(int index)
        {
            // Opens the PDF by path for this one page instead of using the loader's open document.
            Bitmap image = PdfHelper.GetThumbnailFromPage(_path, string.Empty, index, BITMAP_SIZE);
            string path = GetPdfImageCachePath();
            ImageUtils.Save(image, path, Bitmap.CompressFormat.Png, true);
            return path;
        }

        public string GetPdfImageCachePath()
        {
            return _projectInfo.GetPdfImageCacheFilePath(Context);
        }

        public void Save(string path)
        {
            Gartatec.Fep.Utils.DiagramHelper.ImportPdf(_modelContext, Context, new System.Collections.Generic.List<string>() { path });
            _importSuccessed = true;
            SaveProject();
        }

        public async System.Threading.Tasks.Task SaveAsync(System.Collections.Generic.List<int> pageIndexs)
        {
            // Rendering and saving run on the thread pool, and the import and project save run
            // after the await.
            System.Collections.Generic.List<string> paths = await SaveBitmapAsync(pageIndexs);
            Gartatec.Fep.Utils.DiagramHelper.ImportPdf(_modelContext, Context, paths);
            _importSuccessed = true;
            SaveProject();
        }

        private int GetCount(string path, string pwd)
        {
            return PdfHelper.GetPageCount(path, pwd);
        }

        private void SaveProject()
        {
            // The timestamp is set in UTC before the model is handed to the cloud client's project
            // manager.
            _projectInfo.LastModified = DateTime.UtcNow;
            M2Client.Instance.ProjectMgr.SaveProject(_modelContext.Model as FepModel.IFepModel, null);
        }

        private System.Threading.Tasks.Task<System.Collections.Generic.List<string>> SaveBitmapAsync(System.Collections.Generic.List<int> pageIndexs)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                var results = new System.Collections.Generic.List<string>();
                foreach(int index in pageIndexs)
                {
                    Bitmap image = PdfHelper.GetThumbnailFromPage(_path, string.Empty, index, BITMAP_SIZE);
                    string path = GetPdfImageCachePath();
                    // Pages whose image fails to save are left out, so the list can be shorter
                    // than pageIndexs. Empty input gives an empty list.
                    if(ImageUtils.Save(image, path, Bitmap.CompressFormat.Png, 1, true))
                    {
                        results.Add(path);
                    }
                }
                return results;
            });
        }
        
        /// <summary>
        /// Keeps one open Document for all thumbnail loads. Clear closes it, and OnCleared calls
        /// Clear when the view model is discarded.
        /// </summary>
        private class PdfThumbnailLoader : ImageLoader<int, Bitmap>
        {
            private Document _document;
            
            public PdfThumbnailLoader(ObjectPool<int, Bitmap> imagePool, string filePath) : base(imagePool)
            {
                _document = PdfHelper.GetDocument(filePath, string.Empty);
            }

            protected override Bitmap LoadImage(int index)
            {
                return PdfHelper.GetThumbnailFromPage(_document, index, THUMBNAILS_SIZE);
            }

            public void Clear()
            {
                _document?.Close();
            }
        }
    }
}
