/*
 * Shows a non-cancelable horizontal progress dialog for cloud syncing, with a Cancel button that
 * runs CancelSyncAction. RefreshSyncingInfo is fed each syncing event and updates the bar's
 * maximum and position from the synced and total item counts. It also switches the number label
 * from a placeholder total of zero to the real total. Clear resets only the position and leaves
 * the maximum and label format as they were.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using MyRes = Gartatec.Fep.Resource.String;
using NCString = Gartatec.Resource.String;
using System.Diagnostics;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.Dialogs
{
  public class SyncDialog : ProgressDialog
  {
    public Action CancelSyncAction { get; set; }

    #region --Constructor--

    public SyncDialog(Context context) : base(context)
    {
      Initialize();
    }

    public SyncDialog(Context context, int theme) : base(context, theme)
    {
      Initialize();
    }

    protected SyncDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
    {
      Initialize();
    }

    private void Initialize()
    {
      // Back presses and outside touches are both ignored, so the Cancel button is the only way to
      // stop from the dialog.
      this.SetCancelable(false);
      SetProgressStyle(ProgressDialogStyle.Horizontal);

      this.SetCanceledOnTouchOutside(false);
      this.SetTitle(MyRes.LoadingData);
      SetButton(Context.GetString(NCString.Cancel), (a, b) => { CancelSyncAction?.Invoke(); });

      // Until a real total arrives, the label shows the current count over a fixed 0.
      SetProgressNumberFormat("%1d/0 " + Context.GetString(NCString.ItemNumberFormat__));
      Progress = 0;
    }

    #endregion

    #region --Public Method--

    /// <summary>
    /// Call when receives syncing event
    /// </summary>
    /// <param name="e"></param>
    public void RefreshSyncingInfo(M2CloudSyncingEventArgs e)
    {
      // Returns when either count is missing.
      if (!(e.TotalItemCount.HasValue && e.SyncedItemCount.HasValue)) { return; }

      // The event is ignored unless both counts are present, so partial events leave the bar
      // unchanged.
      var syncedItemCount = e.SyncedItemCount.Value;
      var totalItemCount = e.TotalItemCount.Value;
      string msg = $"{syncedItemCount}/{totalItemCount} {Context.GetString(NCString.ItemNumberFormat__)}";
      System.Diagnostics.Debug.WriteLine($"SyncingEevent: {msg}");

      // Prevent Ribbon
      if (totalItemCount != 0)
      {
        Max = totalItemCount;
        // Max equals the total, so this reduces to the synced count; for example, 12 of 30 gives
        // 30 * 12 / 30 = 12.
        var progress = (Max * syncedItemCount) / totalItemCount;
        SetProgressNumberFormat("%1d/%2d " + Context.GetString(NCString.ItemNumberFormat__));

        Progress = progress;
      }
    }
    /// <summary>
    /// Resets the position only; the maximum and the number format from the last event remain.
    /// </summary>
    public void Clear()
    {
      Progress = 0;
    }
    #endregion
  }
}
