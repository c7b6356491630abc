/*
 * Base for the touch recognizers. OnTouchEvent stores the latest event and dispatches it by masked
 * action to empty virtual hooks, which subclasses override. State starts at Possible. Subclasses
 * move it to Began, Ended, Cancelled or Failed, the gesture manager promotes Began to Changed
 * through the internal setter, and Reset returns it to Possible.
 */
using System;
using Android.Graphics;
using Android.Views;

namespace Gartatec.Sketchs.Gestures
{
    abstract class GestureRecognizer
    {
        public MotionEvent MotionEvent { get; protected set; }
        public GestureRecognizerState State { get; internal set; }

        public bool IsDone => State == GestureRecognizerState.Ended || State == GestureRecognizerState.Cancelled;
        public bool IsBegan => State == GestureRecognizerState.Began;

        protected GestureRecognizer()
        {
            State = GestureRecognizerState.Possible;
        }

        /// <summary>
        /// Reads the stored event, so it only works after OnTouchEvent has run at least once.
        /// </summary>
        public virtual PointF GetLocation(int pointerIndex = 0)
        {
            return new PointF(MotionEvent.GetX(pointerIndex), MotionEvent.GetY(pointerIndex));
        }

        public virtual int PointerCount { get { return MotionEvent.PointerCount; } }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            // Stored before dispatch, so hooks that call GetLocation or PointerCount see the
            // current event.
            MotionEvent = e;
            switch (e.ActionMasked)
            {
                case MotionEventActions.Cancel:
                    this.TouchCancel(e);
                    break;
                case MotionEventActions.Down:
                    this.TouchDown(e);
                    break;
                case MotionEventActions.Move:
                    this.TouchMove(e);
                    break;
                case MotionEventActions.PointerDown:
                    this.TouchPointerDown(e);
                    break;
                case MotionEventActions.PointerUp:
                    this.TouchPointerUp(e);
                    break;
                case MotionEventActions.Up:
                    this.TouchUp(e);
                    break;
            }
            return true;
        }

        protected virtual void TouchDown(MotionEvent e)
        {
        }

        protected virtual void TouchPointerDown(MotionEvent e)
        {
        }

        protected virtual void TouchMove(MotionEvent e)
        {
        }

        protected virtual void TouchPointerUp(MotionEvent e)
        {
        }

        protected virtual void TouchUp(MotionEvent e)
        {
        }

        /// <summary>
        /// Internal rather than protected so the gesture manager can cancel a recognizer directly
        /// when a new Down arrives.
        /// </summary>
        internal virtual void TouchCancel(MotionEvent e)
        {
        }

        internal virtual void Reset()
        {
            State = GestureRecognizerState.Possible;
        }

        /// <summary>
        /// Compares two event times in milliseconds. With the default delta of 200, times 1000 and
        /// 1180 count as simultaneous, but 1000 and 1250 do not.
        /// </summary>
        protected bool IsTwoTouchSimultaneous(long e1, long e2, int delta = 200)
        {
            return Math.Abs(e1 - e2) <= delta;
        }

        public virtual void DetectFailed()
        {
            State = GestureRecognizerState.Failed;
        }
    }
}
