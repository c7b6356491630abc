/*
 * Binds grout coverage entries to RecyclerView rows that show tile sizes, grout width, area per
 * box and volume per box. As a ListAdapter it diffs each submitted list through
 * GroutCoverageDiffUtilCallback, which defers to GroutCoverageData's own comparisons, so only
 * changed rows rebind. Each holder gets its click handlers once, at creation. SetData divides
 * stored values by unit divisors before formatting them.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Production;
using System;

namespace Gartatec.Fep.App
{
    public class GroutCoverageAdapter : ListAdapter
    {
        /// <summary>
        /// Divisor for VolumePerBox, fixed at construction, so a later unit change is seen only by
        /// a newly built adapter.
        /// </summary>
        public double _logicVolumePerUnit;

        /// <summary>
        /// Raised with the row's adapter position; the sender is the adapter itself.
        /// </summary>
        public event EventHandler<int>? ItemClicked;
        /// <summary>
        /// Raised with the row position, but with the row's menu ImageView as sender so a listener
        /// can anchor a popup to it.
        /// </summary>
        public event EventHandler<int>? MenuClicked;

        public GroutCoverageAdapter(double logicVolumePerUnit)
            : base(new GroutCoverageDiffUtilCallback()!)
        {
            _logicVolumePerUnit = logicVolumePerUnit;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Every list element must be a GroutCoverageData; the null-forgiving casts throw
            // otherwise.
            GroutCoverageData? data = GetItem(position) as GroutCoverageData;
            (holder as GroutCoverageHolder)!.SetData(data!.Item, _logicVolumePerUnit);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            GroutCoverageHolder holder = GroutCoverageHolder.Create(parent);
            // The handler reads BindingAdapterPosition at click time, not bind time, so a recycled
            // or moved holder reports the row it currently shows.
            holder.ItemView!.Click += (s, e) =>
            {
                 ItemClicked?.Invoke(this, holder.BindingAdapterPosition);
            };
            holder.IvMenu!.Click += (s, e) =>
            {
                 MenuClicked?.Invoke(holder.IvMenu, holder.BindingAdapterPosition);
            };
            return holder;
        }

        /// <summary>
        /// Either method returns false when a side is not a GroutCoverageData, so such elements
        /// count as different.
        /// </summary>
        class GroutCoverageDiffUtilCallback : DiffUtil.ItemCallback
        {
            public override bool AreContentsTheSame(Java.Lang.Object? p0, Java.Lang.Object? p1)
            {
                GroutCoverageData? item1 = p0 as GroutCoverageData;
                GroutCoverageData? item2 = p1 as GroutCoverageData;
                if (item1 != null && item2 != null)
                {
                    return item1.AreContentsTheSame(item2);
                }
                return false;
            }

            public override bool AreItemsTheSame(Java.Lang.Object? p0, Java.Lang.Object? p1)
            {
                GroutCoverageData? item1 = p0 as GroutCoverageData;
                GroutCoverageData? item2 = p1 as GroutCoverageData;
                if (item1 != null && item2 != null)
                {
                    return item1.AreItemsTheSame(item2);
                }
                return false;
            }
        }

        class GroutCoverageHolder : RecyclerView.ViewHolder
        {
            public TextView TvTileWidth { get; private set; }
            public TextView TvTileLength { get; private set; }
            public TextView TvTileThickness { get; private set; }
            public TextView TvGroutWidth { get; private set; }
            public TextView TvSFBox { get; private set; }
            public TextView TvGalBox { get; private set; }

            public ImageView IvMenu { get; private set; }

            public static GroutCoverageHolder Create(ViewGroup parent)
            {
                var view = LayoutInflater.From(parent.Context)
                    .Inflate(Resource.Layout.view_grout_coverage_item, parent, false);
                return new GroutCoverageHolder(view);
            }

            public GroutCoverageHolder(View itemView) : base(itemView)
            {
                TvTileWidth = base.ItemView.FindViewById<TextView>(Resource.Id.tvWidth);
                TvTileLength = base.ItemView.FindViewById<TextView>(Resource.Id.tvLength);
                TvTileThickness = base.ItemView.FindViewById<TextView>(Resource.Id.tvThickness);
                TvGroutWidth = base.ItemView.FindViewById<TextView>(Resource.Id.tvGroutWidth);
                TvSFBox = base.ItemView.FindViewById<TextView>(Resource.Id.tvSF_Box);
                TvGalBox = base.ItemView.FindViewById<TextView>(Resource.Id.tvPerBox);
                IvMenu = base.ItemView.FindViewById<ImageView>(Resource.Id.ivMenu);
            }

            public void SetData(GroutCoverageItem item, double logicVolumePerUnit)
            {
                TvTileWidth.Text = Measurement.Measure.LengthToString(item.TileWidth);
                TvTileLength.Text = Measurement.Measure.LengthToString(item.TileLength);
                TvGroutWidth.Text = Measurement.MeasureHelper.LengthToString(item.GroutWidth);
                TvTileThickness.Text = Measurement.MeasureHelper.LengthToString(item.TileThickness);

                // Area per box is divided by LogicAreaPerUnit and keeps the item's own Precision
                // for formatting. The divisor follows the same measurement-system check the dialog
                // uses to label this column SF or M².
                Gartatec.Measurement.PrecisionDouble area = new Gartatec.Measurement.PrecisionDouble(
                    item!.AreaPreBox!.Value / LogicAreaPerUnit,
                    item.AreaPreBox.Precision);
                TvSFBox.Text = Gartatec.Measurement.Measure.PrecisionDoubleToString(area);
                // Shown in the product's unit with three decimals, e.g. 3785410 divided by a
                // divisor of 3785410 gives 1.000.
                TvGalBox.Text = (item.VolumePerBox!.Value / logicVolumePerUnit).ToString("F3");
            }

            /// <summary>
            /// Re-read on each access from Measure.CurrentSystem: 92903.04 when imperial, 1000000
            /// otherwise.
            /// </summary>
            static double LogicAreaPerUnit
            {
                get
                {
                    if (Gartatec.Measurement.Measure.CurrentSystem == Measurement.MeasureSystem.Imperial)
                    {
                        return 92903.04;
                    }
                    return 1000000;
                }
            }
        }
    }
}
