/*
 * Stores a required callback for rotation gestures, while its touch handling is the base
 * recognizer's, whose hooks do nothing.
 */
using Android.Graphics;
using Android.Views;
using System;

namespace Gartatec.Droid.Gestures {
    public class RotateGestureRecognizer : GestureRecognizer {
        private Action<RotateGestureRecognizer> _callback;

        public RotateGestureRecognizer(Action<RotateGestureRecognizer> action) {
            if (action == null) {
                throw new ArgumentNullException(nameof(action));
            }
            _callback = action;
        }
    }
}
