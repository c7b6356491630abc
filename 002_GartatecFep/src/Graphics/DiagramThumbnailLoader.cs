/*
 * Loads diagram thumbnails through the base ImageLoader and caches each one as a JPEG file in the
 * current account's directory. Each file name carries both the id and the revision. A cached file
 * is reused unless the id was flagged for a forced redraw. Otherwise the project is loaded,
 * rendered at a size based on the screen width and the grid column count, and saved before it is
 * returned. Any failure while loading yields a null bitmap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Lang;
using Android.Content;
using Android.Graphics;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Graphics;
using Gartatec.Collections;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Model;
using Gartatec.Fep.Utils;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;
using FepSettingCache = Gartatec.Fep.FepModel.FepShapeSettingCache;
using FepShape = Gartatec.Fep.FepModel.FepShape;

namespace Gartatec.Fep.Graphics
{
  public class DiagramThumbnailLoader : ImageLoader<DiagramThumbnailData, Bitmap>
  {
    private Context _context;
    /// <summary>
    /// Ids whose next load must discard the cached file; each entry is consumed by one load.
    /// </summary>
    private List<string> _redrawIds = new List<string>();

    public DiagramThumbnailLoader(Context context, ObjectPool<DiagramThumbnailData, Bitmap> thumbnailPool) :
      base(thumbnailPool)
    {
      _context = context;
    }

    protected override Bitmap LoadImage(DiagramThumbnailData data)
    {
      Bitmap img;
      try
      {
        var id = data.Id;
        var thumbnailFilePath = GetThumbnailFilePath(id, data.Revision);
        if (_redrawIds.Contains(id))
        {
          // Deletes only the file for the requested revision before removing the flag, so the
          // render below replaces it.
          FileUtils.Delete(thumbnailFilePath);
          _redrawIds.Remove(id);
        }

        if (FileUtil.IsFileExist(thumbnailFilePath))
        {
          img = ImageUtils.GetBitmap(thumbnailFilePath);
        }
        else
        {
          // Shape settings are reset with a null cache before the project is loaded and drawn.
          FepShape.Initialize((FepSettingCache)null);
          var model = M2Client.Instance.ProjectMgr.LoadProject(id);
          var thumb = GetDiagramThumbnail(model);
          ImageUtils.Save(thumb, thumbnailFilePath, Bitmap.CompressFormat.Jpeg);
          img = thumb;
        }
      }
      catch (System.Exception ex)
      {
        // Any exception is written to the console and produces a null image instead of
        // propagating.
        System.Console.WriteLine(ex);
        img = null;
      }

      return img;
    }

    private Bitmap GetDiagramThumbnail(IModel model)
    {
      var count = DiagramHelper.GetThumbnailGridCount(_context);
      // The thumbnail is square and three quarters of one grid cell's width; for example, a
      // 1080-pixel screen with 3 columns gives 1080 / 3 * 0.75 = 270.
      var width = (int)(DeviceUtil.GetScreenWidth(_context) / count * 0.75);
      return model.GetThumbnail(width, width);
    }

    public void StartLoadImage(string id, int revision, bool forceRedraw)
    {
      var data = new DiagramThumbnailData
      {
        Id = id,
        Revision = revision
      };

      // Empty or null ids are ignored without starting a load or flagging a redraw.
      if (string.IsNullOrEmpty(id)) { return; }

      // The flag is set before loading starts, so LoadImage sees it for this request.
      if (forceRedraw) { _redrawIds.Add(id); }

      this.StartLoadImage(data);
    }

    public void RemoveAll()
    {
      // Deletes every file in the current account's thumbnail directory, so all thumbnails are
      // re-rendered on their next load.
      FileUtils.DeleteFilesInDir(GetThumbnailFileDirectory());
    }

    private string GetThumbnailFilePath(string id, int revision) =>
      $"{GetThumbnailFileDirectory()}/{id}__revision{revision}.jpg";

    private string GetThumbnailFileDirectory() =>
      PathUtil.GetAccountDirecotry(_context, M2Client.Instance.M2Id);
  }
}
