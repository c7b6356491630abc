/*
 * Recognizes a two-finger pinch and exposes Scale, the ratio of the current finger distance to the
 * distance when the second finger landed. The gesture begins once that distance has changed by
 * SpanSlop or more, and later moves report updates while in Changed. When a finger lifts
 * mid-gesture, the scale reached so far is kept in _preScale and the baseline is cleared. A new
 * finger then restarts the baseline, so Scale continues from where it was.
 */
using System;
using Android.Graphics;
using Android.Views;

namespace Gartatec.Sketchs.Gestures
{
    class PinchGestureRecognizer : GestureRecognizer
    {
        static readonly float SpanSlop = 24f;

        Action<PinchGestureRecognizer> _callback;

        float _initialDistance;
        float _currentDistance;
        private float _preScale = 1f;
        /// <summary>
        /// Example: a baseline of 100, a current distance of 150 and a carried scale of 1 give 1.5.
        /// After a lift and a new baseline of 80, a current distance of 40 gives 0.5 × 1.5 = 0.75.
        /// With no baseline, the carried scale is returned and no division happens.
        /// </summary>
        public float Scale
        {
            get
            {
                if (_initialDistance == 0)
                {
                    return _preScale;
                }
                return _currentDistance / _initialDistance * _preScale;
            }
        }

        public PinchGestureRecognizer(Action<PinchGestureRecognizer> action)
        {
            if (action is null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            _callback = action;
        }

        internal override void Reset()
        {
            base.Reset();
            _initialDistance = 0;
            _preScale = 1;
        }

        protected override void TouchPointerUp(MotionEvent e)
        {
            // PointerUp still counts the finger being lifted, so a count of 2 means the pinch is
            // dropping to one finger.
            if (e.PointerCount == 2 && this.State == GestureRecognizerState.Changed)
            {
                _preScale = this.Scale;
                _initialDistance = 0;
            }
        }

        protected override void TouchPointerDown(MotionEvent e)
        {
            if ((e.PointerCount == 2 && this.State == GestureRecognizerState.Possible) || this.State == GestureRecognizerState.Changed)
            {
                // Only pointers 0 and 1 are used; with three or more fingers the others are
                // ignored.
                float x0 = e.GetX();
                float y0 = e.GetY();
                float x1 = e.GetX(1);
                float y1 = e.GetY(1);
                float dx = x0 - x1;
                float dy = y0 - y1;
                _currentDistance = _initialDistance = (float)Math.Sqrt(dx * dx + dy * dy);
            }

        }

        protected override void TouchMove(MotionEvent e)
        {
            // One-finger moves are ignored and leave the last distance in place.
            if (e.PointerCount != 2)
            {
                return;
            }
            float x0 = e.GetX();
            float y0 = e.GetY();
            float x1 = e.GetX(1);
            float y1 = e.GetY(1);
            float dx = x0 - x1;
            float dy = y0 - y1;
            _currentDistance = (float)Math.Sqrt(dx * dx + dy * dy);

            if (this.State == GestureRecognizerState.Possible)
            {
                if (Math.Abs(_currentDistance - _initialDistance) >= SpanSlop)
                {
                    State = GestureRecognizerState.Began;
                    _callback.Invoke(this);
                }
            }
            else if (this.State == GestureRecognizerState.Changed)
            {
                _callback.Invoke(this);
            }
        }

        internal override void TouchCancel(MotionEvent e)
        {
            if (this.State == GestureRecognizerState.Changed)
            {
                this.State = GestureRecognizerState.Cancelled;
                _callback.Invoke(this);
            }
        }

        protected override void TouchUp(MotionEvent e)
        {
            if (this.State == GestureRecognizerState.Changed)
            {
                this.State = GestureRecognizerState.Ended;
                _callback.Invoke(this);
            }
        }
    }
}
