/*
 * Recognizes a drag with one or two fingers and reports the accumulated offset of the touch
 * centroid. The starting focus is set on Down for a one-finger pan, or on the second finger's
 * PointerDown for a two-finger pan. Each move recomputes the centroid, and the gesture begins once
 * the centroid has travelled more than PAN_SLOP with the required finger count. When fingers are
 * added or lifted mid-gesture, the offset so far is banked in the previous-delta fields and the
 * focus restarts at the new centroid. DeltaX and DeltaY then continue without a jump. Ended and
 * Cancelled are reported only from Changed.
 */
using System;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Gartatec.Sketchs.Gestures
{
    class PanGestureRecognizer : GestureRecognizer
    {
        private const float PAN_SLOP = 24f;
        private Action<PanGestureRecognizer> _callback;

        private int _numberOfTouches;

        private float _focusX;
        private float _focusY;

        private float _currentFocusX;
        private float _currentFocusY;

        /// <summary>
        /// Offset carried over from earlier segments of the same gesture; cleared on Reset.
        /// </summary>
        private float _preDeltaX;
        private float _preDeltaY;

        public float FocusX => _focusX;
        public float FocusY => _focusY;

        /// <summary>
        /// Example: a 30-pixel move with one finger banks 30 when a second finger lands. If the new
        /// centroid then moves 10 more, the delta is 10 + 30 = 40.
        /// </summary>
        public float DeltaX => _currentFocusX - _focusX + _preDeltaX;
        public float DeltaY => _currentFocusY - _focusY + _preDeltaY;

        public int NumberOfTouches
        {
            get { return _numberOfTouches; }
            set
            {
                if (value != 1 && value != 2)
                {
                    throw new ArgumentOutOfRangeException("Only support 1 or 2 for now");
                }
                _numberOfTouches = value;
            }
        }

        public PanGestureRecognizer(Action<PanGestureRecognizer> action)
        {
            _callback = action ?? throw new ArgumentNullException(nameof(action));
            _numberOfTouches = 1;
        }

        internal override void Reset()
        {
            base.Reset();
            this._preDeltaX = 0;
            this._preDeltaY = 0;
        }

        protected override void TouchDown(MotionEvent e)
        {
            if (this.State == GestureRecognizerState.Possible && this.NumberOfTouches == 1)
            {
                _currentFocusX = _focusX = e.GetX();
                _currentFocusY = _focusY = e.GetY();
            }
        }

        protected override void TouchMove(MotionEvent e)
        {
            // Only a one-finger pan fails when extra fingers move before it begins. A two-finger
            // pan just waits while one finger is down, because the count check below blocks Began.
            if (e.PointerCount != this.NumberOfTouches && this.NumberOfTouches == 1 && this.State == GestureRecognizerState.Possible)
            {
                this.State = GestureRecognizerState.Failed;
                return;
            }

            var focusX = 0f;
            var focusY = 0f;
            var count = e.PointerCount;
            for (var i = 0; i < count; i++)
            {
                focusX += e.GetX(i);
                focusY += e.GetY(i);
            }
            _currentFocusX = focusX / count;
            _currentFocusY = focusY / count;

            if (this.State == GestureRecognizerState.Possible)
            {
                var deltaX = _currentFocusX - _focusX;
                var deltaY = _currentFocusY - _focusY;
                // Example: a move from (0,0) to (20,20) covers about 28.3, which is above the 24
                // slop, so the pan begins. A move to (15,15) covers about 21.2 and does not.
                var moved = (float)Math.Sqrt(deltaX * deltaX + deltaY * deltaY) > PAN_SLOP;
                if (this.NumberOfTouches == count & moved)
                {
                    this.State = GestureRecognizerState.Began;
                    _callback.Invoke(this);
                }
            }
            else if (this.State == GestureRecognizerState.Changed)
            {
                _callback.Invoke(this);
            }
        }

        protected override void TouchPointerDown(MotionEvent e)
        {
            // In Changed, every added finger restarts the focus. Before that, only a two-finger
            // pan that reaches two pointers sets its starting focus here.
            if ((this.NumberOfTouches == 2 && e.PointerCount == 2) || this.State == GestureRecognizerState.Changed)
            {
                if (this.State == GestureRecognizerState.Changed)
                {
                    _preDeltaX = this.DeltaX;
                    _preDeltaY = this.DeltaY;
                }
                var focusX = 0f;
                var focusY = 0f;
                var count = e.PointerCount;
                for (var i = 0; i < count; i++)
                {
                    focusX += e.GetX(i);
                    focusY += e.GetY(i);
                }
                _currentFocusX = _focusX = focusX / count;
                _currentFocusY = _focusY = focusY / count;
            }
        }

        protected override void TouchPointerUp(MotionEvent e)
        {
            if (this.State == GestureRecognizerState.Changed)
            {
                _preDeltaX = this.DeltaX;
                _preDeltaY = this.DeltaY;
                // Picks a pointer other than the one being lifted. With two fingers that is the
                // remaining finger, whose position becomes the new focus.
                var pointerIndex = e.ActionIndex == 0 ? 1 : 0;
                _currentFocusX = _focusX = e.GetX(pointerIndex);
                _currentFocusY = _focusY = e.GetY(pointerIndex);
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

        internal override void TouchCancel(MotionEvent e)
        {
            if (this.State == GestureRecognizerState.Changed)
            {
                this.State = GestureRecognizerState.Cancelled;
                _callback.Invoke(this);
            }
        }
    }
}
