/*
 * Sync progress report; every field is nullable, so a report may fill only some, and IsCanceled
 * lets a handler ask to stop.
 */
using System;

namespace Gartatec.M2CloudClient
{
    public class M2CloudSyncingEventArgs : EventArgs
    {
        public M2SyncType? SyncType { get; set; }
        public string ItemName { get; set; }
        public int? SyncedItemCount { get; set; }
        public int? TotalItemCount { get; set; }
        public bool IsCanceled { get; set; }
    }
}
