/*
 * Edits a layer's details in a dialog. The data is passed as a serializable fragment argument,
 * read back in OnCreate as the DataContext, and edited through a LayerDetailsLayout bound to it.
 * On Done, an empty name is replaced with a default before the base handling runs.
 */
using System;

using AndroidX.Fragment.App;

using Android.OS;

using Gartatec.Droid.DetailItems;
using Newtonsoft.Json;

namespace Gartatec.ValvoLio.ShapeDetails.LayerDetails
{
    public class LayerDetailsDialogFragment : DetailItemsDialogFragment<LayerDetailData>
    {
        const string DATA_KEY = "data";

        /// <summary>
        /// Arguments stored in a Bundle survive fragment re-creation, unlike fields set directly on
        /// the instance.
        /// </summary>
        public static LayerDetailsDialogFragment Create(FragmentActivity fa, LayerDetailData data, Action<DetailItemsDialogFragment<LayerDetailData>> Action)
        {
            var args = new Bundle();
            args.PutSerializable(DATA_KEY, data);

            var frg = new LayerDetailsDialogFragment { Arguments = args };
            frg.SetActions(fa, Action, null);

            return frg;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.DataContext = Arguments.GetSerializable(DATA_KEY) as LayerDetailData;

        }

        /// <summary>
        /// A null or empty name falls back to the new_floor string.
        /// </summary>
        protected override void DoneButtonClicked(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.DataContext.Name))
            {
                this.DataContext.Name = GetString(Resource.String.new_floor);
            }

            base.DoneButtonClicked(sender, e);
        }

        protected override DetailItemsLayout<LayerDetailData> CreateEditLayout(LayerDetailData dataContext)
        {
            var layout = new LayerDetailsLayout(this.Context);
            layout.DataContext = dataContext;

            return layout;
        }
    }

}
