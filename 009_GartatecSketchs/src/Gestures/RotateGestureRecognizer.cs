/*
 * Stores a required callback for a rotation gesture. No touch hooks are overridden, so events
 * reach only the base class's empty handlers.
 */
using System;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Gartatec.Sketchs.Gestures
{
    class RotateGestureRecognizer : GestureRecognizer
    {
        Action<RotateGestureRecognizer> _callback;

        public RotateGestureRecognizer(Action<RotateGestureRecognizer> action)
        {
            if (action is null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            _callback = action;
        }
    }
}
