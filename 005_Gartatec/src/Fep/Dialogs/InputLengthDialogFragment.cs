/*
 * Shows a full-width dialog at the bottom of the screen for entering a length. The length can be
 * typed or filled in from a Bluetooth distance-meter reading. Create packs the title, value and
 * hint into the fragment arguments, and OnCreateView reads them back to build the input view. The
 * done button reports the entered text, together with the fragment itself, through DoneClicked.
 * Meter readings are listened to only between OnResume and OnPause.
 */
using System;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

using AndroidX.Fragment.App;
using Gartatec.Droid.Utils;
using Gartatec.ValvoLio.Views;
using Utilities = Gartatec.Utilities;
using MeasureHelper = Gartatec.Measurement.MeasureHelper;
using BleManager = Gartatec.Bluetooth.BleManager;
using MeasureData = Gartatec.Bluetooth.MeasureData;


namespace Gartatec.Fep.Dialogs
{
    public class InputLengthDialogFragment : DialogFragment
    {
        private const string TITLE_KEY = "title";
        private const string TEXT_KEY = "text";
        private const string HINT_KEY = "hint";
        
        private InputLengthView _inputLengthView;
        
        public Action<InputLengthDialogFragment, string> DoneClicked;
 
        /// <summary>
        /// Arguments kept in a bundle are restored by the framework when it recreates the fragment;
        /// the hint may be null.
        /// </summary>
        public static InputLengthDialogFragment Create(string title, string value, string hint = null)
        {
            var bundle = new Bundle();
            bundle.PutString(TITLE_KEY, title);
            bundle.PutString(TEXT_KEY, value);
            bundle.PutString(HINT_KEY, hint);
            return new InputLengthDialogFragment() { Arguments = bundle };
        }

        public InputLengthDialogFragment()
        {
            
        }
    
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Removes the dialog title and the decor padding, keeps the soft keyboard hidden, and
            // pins the window to the bottom at full screen width on a white background.
            Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            var window = Dialog.Window;
            window.DecorView.SetPadding(0, 0, 0, 0);
            window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            var attributes = window.Attributes;
            attributes.Width = DeviceUtil.GetScreenWidth(Context);
            attributes.Gravity = GravityFlags.Bottom;
            window.Attributes = attributes;
            window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.White));


            var title = Arguments.GetString(TITLE_KEY);
            var value = Arguments.GetString(TEXT_KEY);
            var hint = Arguments.GetString(HINT_KEY);
            // Hide dismisses the dialog, but done only passes the text on, so the DoneClicked
            // handler decides whether to close the fragment it receives.
            _inputLengthView = new InputLengthView(Context, title, value, hint)
            {
                HideButtonClicked = () => Dismiss(),
                DoneButtonClicked = text => DoneClicked?.Invoke(this, text)
            };

            return _inputLengthView;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            // The handler is added here and removed in OnPause, so a paused dialog gets no
            // readings and the singleton's event holds no handler once the dialog leaves the
            // screen.
            BleManager.Instance.OnMeasured += DistanceMeterOnMeasured;
        }

        public override void OnPause()
        {
            base.OnPause();
            BleManager.Instance.OnMeasured -= DistanceMeterOnMeasured;
        }
        
        private void DistanceMeterOnMeasured(object sender, MeasureData data)
        {
            // Readings are ignored unless the account may use the laser, and only laser-type
            // (length) measurements are accepted.
            if (!Utilities.M2AccountHelper.CanUseLaser())
            {
                return;
            }

            if (data.Type != Bluetooth.MeasureDataType.Length)
            {
                return;
            }

            var lengthText = MeasureHelper.LengthToString(data.Length);
            // The view exists only after OnCreateView, hence the null check before the formatted
            // length is inserted.
            _inputLengthView?.InputLength(lengthText);
        }
    }
}
