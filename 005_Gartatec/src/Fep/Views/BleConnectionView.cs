/*
 * Shows one centred icon whose image, tint and animation reflect a ConnectionState. Every
 * constructor path ends in Initialize, which adds the ImageView and then assigns None through the
 * ConnectionState property. The property setter calls UpdateIcon only when the state really
 * changes, and UpdateIcon clears any running rotation before choosing the new look.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views.Animations;
using Android.Widget;
using Gartatec.Fep.App;
using Resource = Gartatec.ValvoLio.Resource;

namespace Gartatec.Fep.Views
{
    public class BleConnectionView : FrameLayout
    {
        ImageView _imageView;
        ConnectionState _connectionState;
        public ConnectionState ConnectionState
        {
            get { return _connectionState; }
            set
            {
                // Assigning the current state again does nothing, so a running connecting rotation
                // is not restarted.
                if (_connectionState == value) return;
                _connectionState = value;
                UpdateIcon(value);
            }
        }

        public BleConnectionView(Context context)
            : this(context, null)
        {
        }

        public BleConnectionView(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
        }

        public BleConnectionView(Context context, IAttributeSet attrs, int defStyleAttr)
            : this(context, attrs, defStyleAttr, 0)
        {
        }

        public BleConnectionView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object; it still runs Initialize so
        /// _imageView exists before any state change reaches UpdateIcon.
        /// </summary>
        protected BleConnectionView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Initialize();
        }

        private void Initialize()
        {
            var lp = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent)
            {
                Gravity = Android.Views.GravityFlags.Center
            };
            _imageView = new ImageView(Context)
            {
                LayoutParameters = lp
            };
            AddView(_imageView);
            // Goes through the property, so UpdateIcon runs here only if None differs from the
            // field's current value.
            ConnectionState = ConnectionState.None;
        }

        private void UpdateIcon(ConnectionState state)
        {
            // Stops a rotation left from an earlier Connecting or Reconnecting state; without it a
            // Connected icon would keep spinning.
            _imageView.ClearAnimation();
            switch (state)
            {
                case ConnectionState.Connected:
                    _imageView.SetImageResource(Resource.Drawable.ic_distance_meter_connected);
                    _imageView.SetColorFilter(Color.Green);
                    break;
                // Reconnecting and Connecting share the same red icon and the rotation.
                case ConnectionState.Reconnecting:
                case ConnectionState.Connecting:
                    _imageView.SetImageResource(Resource.Drawable.ic_disto_reconnecting);
                    _imageView.SetColorFilter(Color.Red);
                    StartConnectingAnimation();
                    break;
                // Any other state, including None, gets the red default icon with no animation.
                default:
                    _imageView.SetImageResource(Resource.Drawable.ic_dist_24dp);
                    _imageView.SetColorFilter(Color.Red);
                    break;
            }
        }

        private void StartConnectingAnimation()
        {
            // One full turn per 1000 ms about the image's own centre (0.5, 0.5 relative to
            // itself), restarted on each repeat; the linear interpolator keeps the speed constant
            // and the repeat count keeps it going until ClearAnimation.
            var animation = new RotateAnimation(0f, 360f, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f)
            {
                Duration = 1000,
                RepeatCount = int.MaxValue,
                RepeatMode = RepeatMode.Restart,
                Interpolator = new LinearInterpolator()
            };
            // Writes a console line on each repeat, about once per second.
            animation.AnimationRepeat += (s, e) =>
            {
                Console.WriteLine("AnimationEnd");
            };
            _imageView.StartAnimation(animation);
        }
    }
}
