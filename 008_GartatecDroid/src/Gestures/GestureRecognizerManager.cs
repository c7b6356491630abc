/*
 * Sends touch events to a list of gesture recognizers and lets the first one that begins claim the
 * gesture. Until a recognizer reaches Began, every event goes to all of them; once one does, the
 * others are marked Failed and later events go only to the winner, whose Began becomes Changed
 * before each of those events. On Up or Cancel every recognizer is reset to Possible, and a new
 * Down while one still holds the gesture cancels that one first. Subclasses override the Touch
 * hooks and call their callback on Began, on each Changed move, and on Ended or Cancelled.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Droid.Gestures {
    public class GestureManager {
        /// <summary>
        /// Kept in insertion order, which decides the winner when several recognizers reach Began
        /// on the same event.
        /// </summary>
        List<GestureRecognizer> _recognizers = new List<GestureRecognizer>();
        /// <summary>
        /// Null while the recognizers still compete; otherwise the recognizer that claimed the
        /// current gesture.
        /// </summary>
        GestureRecognizer _workingRecognizer;

        public void AddGestureRecognizer(GestureRecognizer gestureRecognizer) {
            _recognizers.Add(gestureRecognizer);
        }

        public void RemoveGestureRecognizer(GestureRecognizer gestureRecognizer) {
            _recognizers.Remove(gestureRecognizer);
        }

        public bool OnTouchEvent(MotionEvent e) {
            MotionEventActions action = e.ActionMasked;
            // A Down while a recognizer is still set means the last gesture never got its Up or
            // Cancel, so that recognizer is cancelled first.
            if (action == MotionEventActions.Down && _workingRecognizer != null) {
                _workingRecognizer.TouchCancel(e);
                _workingRecognizer = null;
            }

            if (_workingRecognizer == null) {
                foreach (var recognizer in _recognizers) {
                    recognizer.OnTouchEvent(e);
                }
                // The earliest added recognizer in Began wins, and any others that also began are
                // failed next.
                _workingRecognizer = _recognizers.FirstOrDefault(gr => gr.State == GestureRecognizerState.Began);

                if (_workingRecognizer != null) {
                    NotifyDetectedFailed(_workingRecognizer);
                }

            } else {
                // The manager, not the recognizer, moves Began to Changed, so a subclass reports
                // Began once and sees Changed on every later event.
                if (_workingRecognizer.State == GestureRecognizerState.Began) {
                    _workingRecognizer.State = GestureRecognizerState.Changed;
                }

                _workingRecognizer.OnTouchEvent(e);
            }

            // Runs after dispatch, so the winner handles Up or Cancel, and can report Ended or
            // Cancelled, before Reset puts every state back to Possible.
            if (action == MotionEventActions.Up || action == MotionEventActions.Cancel) {
                foreach (var recognizer in _recognizers) {
                    recognizer.Reset();
                }
                _workingRecognizer = null;
            }

            // Reports every event as handled, whatever the recognizers did.
            return true;
        }

        private void NotifyDetectedFailed(GestureRecognizer workingRecognizer) {
            foreach (var g in _recognizers.Where(g => g != workingRecognizer)) {
                g.DetectFailed();
            }
        }
    }

    /// <summary>
    /// OnTouchEvent stores the event and routes its masked action to the matching virtual hook;
    /// State starts at Possible and can only be set from inside this assembly.
    /// </summary>
    public abstract class GestureRecognizer {
        /// <summary>
        /// Holds the last event given to OnTouchEvent; GetLocation and PointerCount read it, so
        /// they need at least one event first.
        /// </summary>
        public MotionEvent MotionEvent { get; protected set; }

        private GestureRecognizerState _state;

        public GestureRecognizerState State {
            get => _state;
            internal set => _state = value;
        }

        public bool IsDone => _state == GestureRecognizerState.Ended || _state == GestureRecognizerState.Cancelled;

        public bool IsBegan => _state == GestureRecognizerState.Began;

        protected GestureRecognizer() {
            State = GestureRecognizerState.Possible;
        }

        public virtual PointF GetLocation(int pointerIndex = 0) {
            return new PointF(MotionEvent.GetX(pointerIndex), MotionEvent.GetY(pointerIndex));
        }

        public virtual int PointerCount => MotionEvent.PointerCount;

        public virtual bool OnTouchEvent(MotionEvent e) {
            MotionEvent = e;

            MotionEventActions action = e.ActionMasked;
            switch (action) {
                case MotionEventActions.Cancel:
                    TouchCancel(e);
                    break;
                case MotionEventActions.Down:
                    TouchDown(e);
                    break;
                case MotionEventActions.Move:
                    TouchMove(e);
                    break;
                case MotionEventActions.PointerDown:
                    TouchPointerDown(e);
                    break;
                case MotionEventActions.PointerUp:
                    TouchPointerUp(e);
                    break;
                case MotionEventActions.Up:
                    TouchUp(e);
                    break;

            }
            return true;
        }

        protected virtual void TouchDown(MotionEvent e) {
        }

        protected virtual void TouchPointerDown(MotionEvent e) {
        }

        protected virtual void TouchMove(MotionEvent e) {
        }

        protected virtual void TouchPointerUp(MotionEvent e) {
        }

        protected virtual void TouchUp(MotionEvent e) {
        }

        internal virtual void TouchCancel(MotionEvent e) {
        }

        internal virtual void Reset() {
            _state = GestureRecognizerState.Possible;
        }

        /// <summary>
        /// Compares event times in milliseconds, so the default delta is 200 ms: 1000 and 1180
        /// pass, while 1000 and 1250 fail.
        /// </summary>
        protected bool IsTwoTouchSimultaneous(long e1, long e2, int delta = 200) {
            return Math.Abs(e1 - e2) <= delta;
        }

        public virtual void DetectFailed() {
            State = GestureRecognizerState.Failed;
        }
    }

    /// <summary>
    /// Recognizes a drag by NumberOfTouches fingers and reports the movement of their average point
    /// as DeltaX and DeltaY.
    /// </summary>
    public class PanGestureRecognizer : GestureRecognizer {
        /// <summary>
        /// Pixels the focus must move from its start before the pan begins.
        /// </summary>
        private const float PAN_SLOP = 24;

        private Action<PanGestureRecognizer> _callback;
        private int _numberOfTouches;
        private float _focusX, _focusY;
        private float _currentFocusX, _currentFocusY;
        /// <summary>
        /// Delta gathered before the last change in finger count, added to the live delta so the
        /// reported value does not jump when fingers are added or lifted.
        /// </summary>
        private float _preDeltaX, _preDeltaY;

        public float FocusX => _focusX;
        public float FocusY => _focusY;

        /// <summary>
        /// Example: start x 100, current x 160 and an earlier delta of 40 give DeltaX 100.
        /// </summary>
        public float DeltaX => _currentFocusX - _focusX + _preDeltaX;
        public float DeltaY => _currentFocusY - _focusY + _preDeltaY;

        public int NumberOfTouches {
            get => _numberOfTouches;

            set {
                if (value != 1 && value != 2) {
                    throw new ArgumentOutOfRangeException("Only support 1 or 2 for now");
                }
                _numberOfTouches = value;
            }
        }

        public PanGestureRecognizer(Action<PanGestureRecognizer> action) {
            _callback = action ?? throw new ArgumentNullException(nameof(action));

            _numberOfTouches = 1;
        }

        internal override void Reset() {
            base.Reset();
            _preDeltaX = 0;
            _preDeltaY = 0;
        }

        protected override void TouchDown(MotionEvent e) {
            // Only single-finger pans record their start here; two-finger pans take it in
            // TouchPointerDown when the second finger lands.
            if (State == GestureRecognizerState.Possible && NumberOfTouches == 1) {
                _currentFocusX = _focusX = e.GetX();
                _currentFocusY = _focusY = e.GetY();
            }
        }

        protected override void TouchMove(MotionEvent e) {
            // A one-finger pan that sees extra fingers before it begins gives up; after it has
            // begun, extra fingers only shift the focus.
            if (e.PointerCount != NumberOfTouches && NumberOfTouches == 1 && State == GestureRecognizerState.Possible) {
                State = GestureRecognizerState.Failed;
                return;
            }

            //focus
            float focusX = 0, focusY = 0;
            int pointerCount = e.PointerCount;
            for (int i = 0; i < pointerCount; i++) {
                focusX += e.GetX(i);
                focusY += e.GetY(i);
            }
            _currentFocusX = focusX / pointerCount;
            _currentFocusY = focusY / pointerCount;

            if (State == GestureRecognizerState.Possible) {
                //pan slop
                float deltaX = _currentFocusX - _focusX;
                float deltaY = _currentFocusY - _focusY;
                var dis = (float)Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
                // Example: a move of (20, 20) is about 28.3 px, over 24, so the slop is met; (15,
                // 15) is about 21.2 px and is not.
                var slopMet = dis > PAN_SLOP;

                if (NumberOfTouches == pointerCount && slopMet) {
                    State = GestureRecognizerState.Began;
                    _callback(this);
                }
            } else if (State == GestureRecognizerState.Changed) {
                // Began is not reported again here, because by the next event the manager has
                // already turned it into Changed.
                _callback(this);
            }
        }

        protected override void TouchPointerDown(MotionEvent e) {
            if ((NumberOfTouches == 2 && e.PointerCount == 2) || State == GestureRecognizerState.Changed) {
                //不置为0 会跳动
                if (State == GestureRecognizerState.Changed) {
                    // Saves the delta so far, then restarts from the new average point, so DeltaX
                    // keeps its value instead of jumping.
                    _preDeltaX = DeltaX;
                    _preDeltaY = DeltaY;
                }

                //focus
                float focusX = 0, focusY = 0;
                int pointerCount = e.PointerCount;
                for (int i = 0; i < pointerCount; i++) {
                    focusX += e.GetX(i);
                    focusY += e.GetY(i);
                }
                _currentFocusX = _focusX = focusX / pointerCount;
                _currentFocusY = _focusY = focusY / pointerCount;
            }
        }

        protected override void TouchPointerUp(MotionEvent e) {
            if (State == GestureRecognizerState.Changed) {
                //减少最终值的抖动 状态重置 reset mode
                _preDeltaX = DeltaX;
                _preDeltaY = DeltaY;

                // On PointerUp the lifting pointer is still counted: index 1 is used if pointer 0
                // is leaving and index 0 otherwise, which is the remaining finger when two were
                // down.
                int pointerIndex = e.ActionIndex == 0 ? 1 : 0;//one finger left
                _currentFocusX = _focusX = e.GetX(pointerIndex);
                _currentFocusY = _focusY = e.GetY(pointerIndex);
            }
        }

        protected override void TouchUp(MotionEvent e) {
            // Only a pan that has begun reports Ended; one that never passed the slop reports
            // nothing.
            if (State == GestureRecognizerState.Changed) {
                State = GestureRecognizerState.Ended;
                _callback(this);
            }
        }

        internal override void TouchCancel(MotionEvent e) {
            if (State == GestureRecognizerState.Changed) {
                State = GestureRecognizerState.Cancelled;
                _callback(this);
            }
        }
    }

    /// <summary>
    /// Recognizes a two-finger pinch, where Scale is the current finger distance over the distance
    /// when the second finger landed, times the scale saved from earlier segments.
    /// </summary>
    public class PinchGestureRecognizer : GestureRecognizer {
        /// <summary>
        /// Pixels the finger distance must change before the pinch begins.
        /// </summary>
        private static readonly float SpanSlop = 24;

        private Action<PinchGestureRecognizer> _callback;

        private float _initialDistance, _currentDistance;
        private float _preScale = 1;

        public float Scale {
            get {
                // Zero when no two-finger start is recorded, as after a finger lifts, so the saved
                // scale is returned instead of dividing by zero.
                if (_initialDistance == 0) {
                    return _preScale;
                }

                // Example: start distance 200, current 300 and saved scale 0.5 give 1.5 × 0.5 =
                // 0.75.
                return (_currentDistance / _initialDistance) * _preScale;
            }
        }

        public PinchGestureRecognizer(Action<PinchGestureRecognizer> action) {
            if (action == null) {
                throw new ArgumentNullException(nameof(action));
            }

            _callback = action;
        }

        internal override void Reset() {
            base.Reset();
            _initialDistance = 0;
            _preScale = 1;
        }

        protected override void TouchPointerUp(MotionEvent e) {
            //up
            if (e.PointerCount == 2 && State == GestureRecognizerState.Changed) {
                _preScale = Scale;
                _initialDistance = 0;
            }
        }

        protected override void TouchPointerDown(MotionEvent e) {
            if (e.PointerCount == 2 && (State == GestureRecognizerState.Possible || State == GestureRecognizerState.Changed)) {
                float x0 = e.GetX(0);
                float y0 = e.GetY(0);
                float x1 = e.GetX(1);
                float y1 = e.GetY(1);
                float dx = x0 - x1;
                float dy = y0 - y1;
                _currentDistance = _initialDistance = (float)Math.Sqrt(dx * dx + dy * dy);
            }
        }

        protected override void TouchMove(MotionEvent e) {
            if (e.PointerCount != 2) {
                return;
            }

            float x0 = e.GetX(0);
            float y0 = e.GetY(0);
            float x1 = e.GetX(1);
            float y1 = e.GetY(1);
            float dx = x0 - x1;
            float dy = y0 - y1;
            _currentDistance = (float)Math.Sqrt(dx * dx + dy * dy);

            if (State == GestureRecognizerState.Possible) {
                // Begins once the distance has grown or shrunk by at least 24 px, for example from
                // 200 to 224.
                if (Math.Abs(_currentDistance - _initialDistance) >= SpanSlop) {
                    State = GestureRecognizerState.Began;
                    _callback(this);
                }
            } else if (State == GestureRecognizerState.Changed) {
                _callback(this);
            }
        }

        internal override void TouchCancel(MotionEvent e) {
            //during 2 finger
            if (State == GestureRecognizerState.Changed) {
                State = GestureRecognizerState.Cancelled;
                _callback(this);
            }
        }

        protected override void TouchUp(MotionEvent e) {
            //2 finger up
            if (State == GestureRecognizerState.Changed) {
                State = GestureRecognizerState.Ended;
                _callback(this);
            }
        }
    }
    /// <summary>
    /// Recognizes a quick tap. A one-finger tap needs the up within 200 ms of the down and fails if
    /// a second finger lands. A two-finger tap needs the second finger to land within 200 ms of the
    /// first and the last finger to lift within 200 ms of the first lift.
    /// </summary>
    public class TapGestureRecognizer : GestureRecognizer {
        private Action<TapGestureRecognizer> _callback;
        private int _numberOfTouches;
        private long _previousDownTime;
        private long? _previousUpTime;
        /// <summary>
        /// Down points recorded as each finger lands, so GetLocation still answers after the
        /// fingers have lifted.
        /// </summary>
        private List<PointF> _touchPoints = new List<PointF>();

        public int NumberOfTouches {
            get => _numberOfTouches;

            set {
                if (value != 1 && value != 2) {
                    throw new ArgumentOutOfRangeException("Only support 1 or 2 for now");
                }
                _numberOfTouches = value;
            }
        }

        public TapGestureRecognizer(Action<TapGestureRecognizer> action) {
            if (action == null) {
                throw new ArgumentNullException(nameof(action));
            }

            _callback = action;
            _numberOfTouches = 1;
        }

        public override PointF GetLocation(int pointerIndex = 0) {
            if (pointerIndex >= _touchPoints.Count) {
                throw new ArgumentException("pointerIndex out of range");
            }

            return _touchPoints[pointerIndex];
        }

        public override int PointerCount {
            get {
                if (NumberOfTouches != 1) {
                    return _touchPoints.Count;
                }

                return base.PointerCount;
            }
        }

        protected override void TouchDown(MotionEvent e) {
            _previousDownTime = e.EventTime;
            _touchPoints.Clear();
            _touchPoints.Add(base.GetLocation(0));
        }

        protected override void TouchPointerDown(MotionEvent e) {
            if (NumberOfTouches == 1) {
                State = GestureRecognizerState.Failed;
                return;
            }

            _touchPoints.Add(base.GetLocation(1));

            if (!IsTwoTouchSimultaneous(_previousDownTime, e.EventTime)) {
                State = GestureRecognizerState.Failed;
            }
        }

        protected override void TouchPointerUp(MotionEvent e) {
            // Remembers the first lift so TouchUp can check that the last finger followed within
            // the delta.
            _previousUpTime = e.EventTime;
        }

        protected override void TouchUp(MotionEvent e) {
            TouchUp(e.EventTime);
        }

        private void TouchUp(long upTime) {
            //单指
            if (NumberOfTouches == 1) {
                // Measures the time from down to up: a press held longer than 200 ms is not a tap.
                bool dtClosed = IsTwoTouchSimultaneous(_previousDownTime, upTime);

                if (State == GestureRecognizerState.Possible && dtClosed) {
                    //Success
                    State = GestureRecognizerState.Ended;
                    _callback(this);
                }
            }
            //双指
            else {
                // Stays null when no PointerUp came, and the tap then fails.
                if (_previousUpTime != null && State == GestureRecognizerState.Possible) {
                    if (IsTwoTouchSimultaneous(_previousUpTime.Value, upTime)) {
                        State = GestureRecognizerState.Ended;
                        _callback(this);
                        return;
                    }
                }

                // Every two-finger path that does not return above ends in Failed, including a
                // last finger that lifted too late.
                State = GestureRecognizerState.Failed;
            }
        }
    }
}
