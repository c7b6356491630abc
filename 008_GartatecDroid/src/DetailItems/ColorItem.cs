/*
 * Shows a row with a 30-dip color swatch for a Color UI value. A tap opens a picker through the
 * injected launcher, a chosen color is written back with SetUIValue, and RefreshItem repaints the
 * swatch. The variant with one value type stores Color directly.
 */
using Android.Graphics;
using Android.Views;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Views;
using System;

namespace Gartatec.Droid.DetailItems {
    public class ColorItem<TDataContextType, TValueType> : CommonDetailItem<TDataContextType, TValueType, Color> {
        private readonly DetailItemLauncher<Color?> _launcher;

        public ColorItem(IDetailItemHost<TDataContextType> host, DetailItemLauncher<Color?> launcher) : base(host) {
            _launcher = launcher;
            ShowArrow = true;
        }

        protected override void OnInitWidgetView(ViewGroup widgetLayout) {
            base.OnInitWidgetView(widgetLayout);

            var colorView = new ColorView(Context);
            // Converts 30 density-independent pixels to device pixels, so the swatch keeps the
            // same physical size at every screen density.
            var size = DeviceUtil.Dip2Px(Context, 30);
            colorView.LayoutParameters = new ViewGroup.LayoutParams(size, size);

            widgetLayout.AddView(colorView);
        }

        public override void RefreshItem() {
            base.RefreshItem();

            var colorView = GetWidgetView<ColorView>();
            if (colorView != null) {
                colorView.Color = GetUIValue();
                colorView.Invalidate();
            }
        }

        public override void OnItemClicked(View view) {
            _launcher.Launch(color => {
                // A null result means the picker returned no color, and the current value is left
                // unchanged.
                if (color != null) {
                    SetUIValue(color.Value);
                }
            });
        }
    }

    public class ColorItem<TDataContextType> : ColorItem<TDataContextType, Color> {
        public ColorItem(IDetailItemHost<TDataContextType> host, DetailItemLauncher<Color?> launcher) : base(host, launcher) {
            Converter = new ValueConverter<Color>();
        }
    }
}
