/*
 * Wraps a GroutCoverageItem with a timestamp so it can live in a Java-backed list and be compared
 * by the adapter's diff callback.
 */
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Gartatec.Production;
using Java.Lang;
using System;

namespace Gartatec.Fep.App
{
    public class GroutCoverageData : Java.Lang.Object
    {
        public GroutCoverageItem Item { get; set; }
        public DateTime LastModified { get; set; }

        public GroutCoverageData(GroutCoverageItem item, DateTime lastModified)
        {
            Item = item;
            LastModified = lastModified;
        }

        /// <summary>
        /// Compares each measured field plus LastModified. The view model stamps DateTime.UtcNow on
        /// every replacement, so an updated entry normally differs here even when its fields match,
        /// and its row rebinds.
        /// </summary>
        public bool AreContentsTheSame(GroutCoverageData data)
        {
            var item = data.Item;
            return this.Item.TileWidth == item.TileWidth &&
                this.Item.AreaPreBox == item.AreaPreBox &&
                this.Item.TileLength == item.TileLength &&
                this.Item.TileThickness == item.TileThickness &&
                 this.Item.GroutWidth == item.GroutWidth &&
                 this.Item.VolumePerBox == item.VolumePerBox &&
                this.LastModified == data.LastModified;
        }

        /// <summary>
        /// Identity for diffing is the wrapped item compared with ==, ignoring the timestamp.
        /// </summary>
        public bool AreItemsTheSame(GroutCoverageData data)
        {
            return this.Item == data.Item;
        }
    }
}
