/*
 * Lists product databases with single selection, using each one's cloud sync name as the row
 * title. An item counts as conflicted when either conflict id is non-empty. Conflicted rows are
 * drawn red and carry a suffix telling whether the entry is in the cloud or local.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Gartatec.Droid.Widget;
using Gartatec.Droid.Utils;
using Gartatec.M2CloudData;

namespace Gartatec.Fep.Widget
{
    public class ProductCatalogAdapter : TextRecyclerViewAdapter<IProductDBMetas>
    {
        private const string LOCAL_MARK = "(Local)";
        private const string CLOUD_MARK = "(Cloud)";

        public ProductCatalogAdapter() : base()
        {
            CheckType = ItemCheckType.Single;
            TitleFunc = (db) => ItemText(db);
            TitleColorFunc = (db) => ItemColor(db);
        }

        private Color ItemColor(IProductDBMetas db)
        {
            ICloudSyncMeta cloudSyncMeta = db.CloudSyncMeta;
            bool hasConflictedLocal = !string.IsNullOrEmpty(cloudSyncMeta.ConfilctedLocalId);
            bool hasConflictedCloud = !string.IsNullOrEmpty(cloudSyncMeta.ConflictedCloudId);

            return (hasConflictedLocal || hasConflictedCloud) ? Color.Red : Color.Black;
        }

        private string ItemText(IProductDBMetas db)
        {
            ICloudSyncMeta cloudSyncMeta = db.CloudSyncMeta;
            bool hasConflictedLocal = !string.IsNullOrEmpty(cloudSyncMeta.ConfilctedLocalId);
            bool hasConflictedCloud = !string.IsNullOrEmpty(cloudSyncMeta.ConflictedCloudId);

            if (!(hasConflictedLocal || hasConflictedCloud))
            {
                return cloudSyncMeta.Name;
            }
            else
            {
                string mark = cloudSyncMeta.IsInCloud ? CLOUD_MARK : LOCAL_MARK;
                // For example, a conflicted entry named Tiles that IsInCloud shows as
                // Tiles(Cloud).
                return $"{cloudSyncMeta.Name}{mark}";
            }
        }
    }
}
