/*
 * Lists discovered Bluetooth measuring devices in a RecyclerView. Each row is inflated from the
 * item_device layout by a private view holder that finds its icon, name and description views
 * once. Binding fills those views from the BleDevice at that position: its display name, whether
 * it is paired or only available, and an icon chosen by its concrete type. The adapter passes
 * itself as each holder's item action callback.
 */
#nullable enable

using Android.Views;
using Android.Widget;
using Gartatec.Droid;
using Gartatec.Bluetooth;
using Gartatec.Bluetooth.Disto;
using Gartatec.Bluetooth.Dobiy;
using Gartatec.Bluetooth.Mileseey;
using Gartatec.Bluetooth.Ixdalin;
using Gartatec.Bluetooth.Dewalt;
using Gartatec.Bluetooth.Meazor;
using Gartatec.ValvoLio.App.Bluetooth;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App;
using Gartatec.Fep.Model;
using Gartatec.Droid.Lifecycle;

namespace Gartatec.ValvoLio.App.Bluetooth
{
    public class BleDeviceRecyclerViewAdatper : RecyclerViewAdapter<BleDevice>
    {
        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // Every holder here comes from OnCreateViewHolder, so the cast matches the holders
            // this adapter creates.
            var viewHolder = holder as BleDeviceViewHolder;
            var device = GetItem(position);
            // BindItem sets all three views, so nothing from a recycled row's previous device
            // stays visible.
            viewHolder.BindItem(device);
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new BleDeviceViewHolder(parent, this);
        }

        private class BleDeviceViewHolder : BaseViewHolder
        {
            /// <summary>
            /// The three views are looked up by id once in the constructor, so binding a recycled
            /// row only changes their contents.
            /// </summary>
            public ImageView IconImageView { get; private set; }
            public TextView NameTextView { get; private set; }
            public TextView DescriptionTextView { get; private set; }
            public BleDeviceViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
            {
                IconImageView = ItemView.FindViewById<ImageView>(Resource.Id.device_head);
                NameTextView = ItemView.FindViewById<TextView>(Resource.Id.device_name);
                DescriptionTextView = ItemView.FindViewById<TextView>(Resource.Id.device_desc);
            }

            public static View CreateView(ViewGroup parent)
            {
                return CreateView(parent, Resource.Layout.item_device);   
            }

            public void BindItem(BleDevice device)
            {
                // Bonded devices show the paired-device text and all others the available-device
                // text.
                var descStringResourceId = device.IsBondedDevice ? Resource.String.paired_device : Resource.String.available_device;
                var headImageResourceId = GetHeadImageResource(device);
                NameTextView.Text = device.DisplayName;
                DescriptionTextView.SetText(descStringResourceId);
                IconImageView.SetImageResource(headImageResourceId);
            }

            /// <summary>
            /// Maps each known device class to its icon drawable, testing the types in order and
            /// stopping at the first match; a device of any other type gets 0.
            /// </summary>
            private int GetHeadImageResource(BleDevice device)
            {
                var resourceId = 0;
                if (device is DistoBleDevice)
                {
                    resourceId = Resource.Drawable.leica_48dp; 
                }
                else if (device is DobiyBleDevice)
                {
                    resourceId = Resource.Drawable.dobiy_48dp;
                }
                else if (device is MileseeyBleDevice)
                {
                    resourceId = Resource.Drawable.mileseey_48dp;
                }
                else if (device is IxdalinDevice)
                {
                    resourceId = Resource.Drawable.ixdalin_48dp;
                }
                else if (device is DewaltBleDevice)
                {
                    resourceId = Resource.Drawable.dewalt_48;
                }
                else if (device is MeazorBleDevice)
                {
                    resourceId = Resource.Drawable.meazor_48dp;
                }
                return resourceId;
            }
        }
    }
}
