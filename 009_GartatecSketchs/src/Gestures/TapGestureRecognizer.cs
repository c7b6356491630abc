/*
 * Recognizes a quick tap with one or two fingers and reports where the fingers went down. A
 * one-finger tap ends when Up follows Down within 200 ms, and a second finger fails it. A
 * two-finger tap needs the second finger down within 200 ms of the first, and the final Up within
 * 200 ms of the first lift. A tap goes straight from Possible to Ended with a single callback and
 * never passes through Began.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;

namespace Gartatec.Sketchs.Gestures
{
    class TapGestureRecognizer : GestureRecognizer
    {
        Action<TapGestureRecognizer> _callback;

        int _numberOfTouches;
        public int NumberOfTouches
        {
            get { return _numberOfTouches; }
            set
            {
                if(value != 1 && value != 2)
                {
                    throw new ArgumentOutOfRangeException("Only support 1 or 2 for now");
                }
                _numberOfTouches = value;
            }
        }

        List<PointF> _touchPoints = new List<PointF>();

        public TapGestureRecognizer(Action<TapGestureRecognizer> action)
        {
            if (action is null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            _callback = action;
            _numberOfTouches = 1;
        }

        public override PointF GetLocation(int pointerIndex = 0)
        {
            if(pointerIndex >= _touchPoints.Count)
            {
                throw new ArgumentException("pointerIndex out of range");
            }
            return _touchPoints[pointerIndex];
        }

        /// <summary>
        /// For a two-finger tap, the recorded down points are counted, because by Up the live event
        /// may hold only one pointer.
        /// </summary>
        public override int PointerCount
        {
            get
            {
                if(this.NumberOfTouches != 1)
                {
                    return _touchPoints.Count;
                }
                return base.PointerCount;
            }
        }

        long _previousDownTime;

        /// <summary>
        /// base.GetLocation reads the event that OnTouchEvent stored before dispatch, so this
        /// records the Down position.
        /// </summary>
        protected override void TouchDown(MotionEvent e)
        {
            _previousDownTime = e.EventTime;
            _touchPoints.Clear();
            _touchPoints.Add(base.GetLocation(0));
        }

        protected override void TouchPointerDown(MotionEvent e)
        {
            if(this.NumberOfTouches == 1)
            {
                this.State = GestureRecognizerState.Failed;
                return;
            }

            _touchPoints.Add(base.GetLocation(1));

            // Example: Down at 1000 ms and a second finger at 1150 ms are within 200, so the tap
            // stays possible. A second finger at 1300 ms fails it.
            if (!this.IsTwoTouchSimultaneous(_previousDownTime, e.EventTime)) {
                this.State = GestureRecognizerState.Failed;
            }
        }

        long? _previousUpTime;

        protected override void TouchPointerUp(MotionEvent e)
        {
            _previousUpTime = e.EventTime;
        }

        protected override void TouchUp(MotionEvent e)
        {
            this.TouchUp(e.EventTime);
        }

        private void TouchUp(long upTime)
        {
            if(this.NumberOfTouches == 1)
            {
                // A slow one-finger press leaves State at Possible rather than Failed; the
                // manager's Reset on Up returns it to Possible anyway.
                var equalTime = this.IsTwoTouchSimultaneous(_previousDownTime, upTime);
                if (State == GestureRecognizerState.Possible & equalTime)
                {
                    State = GestureRecognizerState.Ended;
                    _callback.Invoke(this);
                }
            }
            else
            {
                if(State == GestureRecognizerState.Possible && _previousUpTime != null && this.IsTwoTouchSimultaneous(_previousUpTime.Value, upTime))
                {
                    State = GestureRecognizerState.Ended;
                    _callback.Invoke(this);
                }
                else
                {
                    this.State = GestureRecognizerState.Failed;
                }
            }
        }
    }
}
