using Gartatec.Production;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Gartatec.Collections;

namespace Gartatec.Graphics
{
  //Holds the id of the loaded image.
  public class ImageLoadedEventArgs<T>:EventArgs
  {
    public T Id { get; set; }

    public ImageLoadedEventArgs(T id)
    {
      Id = id;
    }
  }

  /// <summary>
  /// Abstract class for loading product images.
  /// </summary>
  public abstract class ImageLoader<TImage>: ImageLoader<string, TImage> where TImage: class
  {
    public ImageLoader(ObjectPool<string, TImage> imagePool) :
      base(imagePool)
    {

    }
  }

  /// <summary>
  /// Abstract class for loading product images.
  /// </summary>
  public abstract class ImageLoader<TKey, TImage> where TImage : class
  {
    #region Events and Delegates

    public event EventHandler<ImageLoadedEventArgs<TKey>> ImageLoaded;

    #endregion

    #region Fields

    CancellationTokenSource _cancelTokenSource;
    //Images loading in background.
    Dictionary<TKey, Task> _imageLoadsInProgress = new Dictionary<TKey, Task>();
    /// <summary>
    /// An ordered scheduler runs loads one at a time in request order.
    /// </summary>
    TaskScheduler _scheduler = new ConcurrentExclusiveSchedulerPair().ExclusiveScheduler;
    ObjectPool<TKey, TImage> _imagePool;
    #endregion Fields

    #region Constructor

    protected ImageLoader(ObjectPool<TKey, TImage> imagePool)
    {
      // The pool is the only image store, so a loader without one is refused.
      if (imagePool == null) throw new ArgumentNullException();
      _imagePool = imagePool;
    }

    #endregion
    /// <summary>
    /// Load image from storage.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    protected abstract TImage LoadImage(TKey id);

    #region Public Methods

    /// <summary>
    /// Starts loading the image in the background.
    /// </summary>
    /// <param name="id"></param>
    public void StartLoadImage(TKey id)
    {
      // Not thread-safe: call from the UI thread, since the continuation also edits this
      // dictionary there.
      if (_imageLoadsInProgress.ContainsKey(id))
      {
        return;
      }
      if (_cancelTokenSource == null || _cancelTokenSource.IsCancellationRequested)
      {
        _cancelTokenSource = new CancellationTokenSource();
      }
      Task<TImage> t = CreateLoadImageTask(id);
      // The continuation runs on the caller's synchronization context, so PutImage and ImageLoaded
      // happen on the UI thread; calling from a thread without a context throws.
      t.ContinueWith(PostLoadImage, id, TaskScheduler.FromCurrentSynchronizationContext());
      _imageLoadsInProgress.Add(id, t);
    }

    protected virtual Task<TImage> CreateLoadImageTask(TKey id)
    {
      // Uses the token as it is now; a later CancelBackgroundTask swaps in a fresh source for new
      // loads.
      return Task.Factory.StartNew(() => StartLoadImage(id, _cancelTokenSource.Token),
                                     _cancelTokenSource.Token,
                                     TaskCreationOptions.None,
                                     _scheduler);
    }

    /// <summary>
    /// Starts the load image.
    /// </summary>
    private TImage StartLoadImage(TKey id, CancellationToken token)
    {
      // Cancellation is checked only before the load starts; a load already running finishes.
      if (!token.IsCancellationRequested)
      {
        return LoadImage(id);
      }
      return default(TImage);

    }

    /// <summary>
    /// Posts the load product image.
    /// </summary>
    /// <param name="task"></param>
    private void PostLoadImage(Task<TImage> task, object state)
    {
      TKey id = (TKey)state;
      // A faulted or canceled load puts no image; reading Exception observes a fault from LoadImage.
      if (task.Exception == null && !task.IsCanceled && task.Result != null)
      {
        PutImage(id, task.Result);
      }
      _imageLoadsInProgress.Remove(id);
    }

    private void OnImageLoad(ImageLoadedEventArgs<TKey> e)
    {
      if( ImageLoaded != null)
      {
        ImageLoaded(this, e);
      }
    }
    /// <summary>
    /// Cancels the background task.
    /// </summary>
    public void CancelBackgroundTask()
    {
      if (_cancelTokenSource != null)
      {
        if (!_cancelTokenSource.IsCancellationRequested)
        {
          _cancelTokenSource.Cancel();
        }
        // Disposing resets the token, and clearing the list lets canceled ids be requested again.
        _cancelTokenSource.Dispose();
        _cancelTokenSource = null;
      }
      _imageLoadsInProgress.Clear();
    }

    public void Cancel()
    {
      if(_cancelTokenSource != null)
      {
        // Unlike CancelBackgroundTask, this keeps the source and the in-progress list, so canceled
        // ids are not requested again until they are removed.
        _cancelTokenSource.Cancel();
      }
    }

    public TImage GetImage(TKey id)
    {
      return _imagePool.Get(id);
    }

    public void PutImage(TKey id, TImage image)
    {
      // The image is pooled before ImageLoaded fires, so handlers can fetch it with GetImage.
      _imagePool.Put(id, image);
      OnImageLoad(new ImageLoadedEventArgs<TKey>(id));
    }

    
    #endregion Public Methods
  }
}
