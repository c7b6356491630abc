/*
 * Detects a one-finger long press by using a delayed message. Down records the position and posts
 * a message due after LONGPRESS_TIMEOUT milliseconds; if the message arrives, State becomes Began
 * and the callback runs. Moving 24 pixels or more on either axis, adding a second finger, lifting
 * or cancelling all go through DetectFailed. DetectFailed also removes the pending message, so the
 * callback cannot fire late.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Gartatec.Sketchs.Gestures
{
    class LongPressGestureRecognizer : GestureRecognizer
    {
        static readonly int LONG_PRESS = 1;
        static readonly int LONGPRESS_TIMEOUT = 1000;

        Handler _handler;
        Action<LongPressGestureRecognizer> _callback;

        private float _downX;
        private float _downY;

        public LongPressGestureRecognizer(Action<LongPressGestureRecognizer> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            _callback = action;
            _handler = new Handler(HanldeMessage);
        }

        /// <summary>
        /// Runs from the handler's message queue, not from a touch event. A gesture manager that
        /// checks State after each event therefore sees Began only on the following event.
        /// </summary>
        private void HanldeMessage(Message message)
        {
            if (message.What == LONG_PRESS)
            {
                State = GestureRecognizerState.Began;
                _callback.Invoke(this);
            }
        }

        /// <summary>
        /// Returns the Down position rather than the latest event position.
        /// </summary>
        public override PointF GetLocation(int pointerIndex = 0)
        {
            if (pointerIndex != 0)
            {
                throw (new Exception("pointerIndex unsupported!"));
            }
            return new PointF(_downX, _downY);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return base.OnTouchEvent(e);
        }

        protected override void TouchDown(MotionEvent e)
        {
            _downX = e.GetX();
            _downY = e.GetY();

            // Removing any earlier pending message restarts the timer, so only the latest Down can
            // trigger.
            _handler.RemoveMessages(LONG_PRESS);
            _handler.SendEmptyMessageDelayed(LONG_PRESS, LONGPRESS_TIMEOUT);
        }

        protected override void TouchMove(MotionEvent e)
        {
            float dx = Math.Abs(e.GetX() - _downX);
            float dy = Math.Abs(e.GetY() - _downY);
            if (dx >= 24f || dy >= 24f)
            {
                this.DetectFailed();
            }
        }

        protected override void TouchPointerDown(MotionEvent e)
        {
            this.DetectFailed();
        }

        protected override void TouchPointerUp(MotionEvent e)
        {
            this.DetectFailed();
        }

        protected override void TouchUp(MotionEvent e)
        {
            this.DetectFailed();
        }

        internal override void TouchCancel(MotionEvent e)
        {
            this.DetectFailed();
        }

        /// <summary>
        /// Also runs when the gesture manager fails this recognizer because another one began,
        /// which cancels its timer.
        /// </summary>
        public override void DetectFailed()
        {
            base.DetectFailed();
            _handler.RemoveMessages(LONG_PRESS);
        }
    }
}
