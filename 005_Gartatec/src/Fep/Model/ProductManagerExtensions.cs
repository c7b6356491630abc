/*
 * Decides whether the selected product database is read-only for the signed-in user by matching
 * the selected catalog against cloud profile metadata.
 */
using System;
using System.Linq;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;
using Gartatec.Production;

namespace Gartatec.Fep.Model
{
    public static class ProductManagerExtensions
    {
        public static bool IsCurrentProductDatabaseReadonly(this ProductDatabaseManager productManager)
        {
            var meta = M2Client.Instance.ProfileMgr.ProductDBs.FirstOrDefault(m => m.CloudSyncMeta.Id == productManager.SelectedCatalog);

            // An unknown catalog counts as writable.
            if (meta == null)
                return false;

            return meta.IsReadonly();
        }

        public static bool IsReadonly(this IProductDBMetas meta)
        {
            // A database is read-only only if it is flagged so and its owner differs from the
            // current M2Id. The two are compared after lowercasing and trimming.
            return meta.CloudSyncMeta.IsReadOnly && meta.CloudSyncMeta.Owner.ToLower().Trim() != M2Client.Instance.M2Id.ToLower().Trim();
        }
    }
}
