/*
 * Reports a long press when one finger stays down for 1000 ms without moving 24 px on either axis.
 * TouchDown posts a delayed message, and a move past that limit, an extra finger, a lift or a
 * cancel removes the message and marks the recognizer Failed. When the message arrives, the state
 * becomes Began and the callback runs, with the down point as the only location.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using System;

namespace Gartatec.Droid.Gestures {
    public class LongPressGestureRecognizer : GestureRecognizer {
        private static readonly int LONG_PRESS = 1;
        private static readonly int LONGPRESS_TIMEOUT = 1000;

        private Handler _handler;
        private Action<LongPressGestureRecognizer> _callback;
        private float _downX, _downY;

        public LongPressGestureRecognizer(Action<LongPressGestureRecognizer> action) {
            if (action == null) {
                throw new ArgumentNullException(nameof(action));
            }
            _callback = action;
            // A Handler built this way binds to the looper of the current thread, so the
            // recognizer must be created on a thread that has one, such as the UI thread.
            _handler = new Handler(HanldeMessage);
        }

        private void HanldeMessage(Message message) {
            if (message.What == LONG_PRESS) {
                State = GestureRecognizerState.Began;
                _callback(this);
            }
        }

        public override PointF GetLocation(int pointerIndex = 0) {
            if (pointerIndex != 0) {
                throw new Exception("pointerIndex unsupported!");
            }
            return new PointF(_downX, _downY);
        }

        public override bool OnTouchEvent(MotionEvent e) {
            return base.OnTouchEvent(e);
        }

        protected override void TouchDown(MotionEvent e) {
            _downX = e.GetX();
            _downY = e.GetY();
            // Clears any message still pending from an earlier press before arming a new one.
            _handler.RemoveMessages(LONG_PRESS);
            _handler.SendEmptyMessageDelayed(LONG_PRESS, LONGPRESS_TIMEOUT);
        }

        protected override void TouchMove(MotionEvent e) {
            if (System.Math.Abs(e.GetX() - _downX) >= 24 || System.Math.Abs(e.GetY() - _downY) >= 24) {
                DetectFailed();
            }
        }

        protected override void TouchPointerDown(MotionEvent e) {
            DetectFailed();
        }

        protected override void TouchPointerUp(MotionEvent e) {
            DetectFailed();
        }

        protected override void TouchUp(MotionEvent e) {
            DetectFailed();
        }

        internal override void TouchCancel(MotionEvent e) {
            DetectFailed();
        }

        public override void DetectFailed() {
            base.DetectFailed();
            _handler.RemoveMessages(LONG_PRESS);
        }
    }
}
