/*
 * Routes each touch event to a set of gesture recognizers and lets at most one of them own the
 * gesture. While no recognizer owns it, every event goes to all of them. The first one in
 * registration order whose State is Began becomes the owner, and the rest are marked Failed. After
 * that, only the owner receives events. Up or Cancel resets every recognizer.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace Gartatec.Sketchs.Gestures
{
    class GestureManager
    {
        List<GestureRecognizer> _recognizers = new List<GestureRecognizer>();
        GestureRecognizer _workingRecognizer;

        public void AddGestureRecognizer(GestureRecognizer gestureRecognizer)
        {
            _recognizers.Add(gestureRecognizer);
        }

        public void RemoveGestureRecognizer(GestureRecognizer gestureRecognizer)
        {
            _recognizers.Remove(gestureRecognizer);
        }

        public bool OnTouchEvent(MotionEvent e)
        {
            var action = e.ActionMasked;
            // A Down that arrives while an owner is still set means the previous gesture never saw
            // Up or Cancel, so it is cancelled before a new gesture starts.
            if (action == MotionEventActions.Down && _workingRecognizer != null)
            {
                _workingRecognizer.TouchCancel(e);
                _workingRecognizer = null;
            }

            if (_workingRecognizer == null)
            {
                foreach (var gestureRecognizer in _recognizers)
                {
                    gestureRecognizer.OnTouchEvent(e);
                }

                _workingRecognizer = _recognizers.FirstOrDefault(gr => gr.State == GestureRecognizerState.Began);
                // 其它手势全部失效
                if(_workingRecognizer != null)
                {
                    this.NotifyDetectedFailed(_workingRecognizer);
                }
            }
            else
            {
                if (_workingRecognizer.State == GestureRecognizerState.Began)
                {
                    // Recognizers raise update callbacks only in Changed, so this promotion is
                    // what turns later moves into updates.
                    _workingRecognizer.State = GestureRecognizerState.Changed;
                }
                _workingRecognizer.OnTouchEvent(e);
            }

            if (action == MotionEventActions.Up || action == MotionEventActions.Cancel)
            {
                // The reset runs after the event has been delivered. This lets a recognizer finish
                // on Up (a tap ends there) before it returns to Possible.
                _recognizers.ForEach(v => v.Reset());
                _workingRecognizer = null;
            }

            return true;
        }

        private void NotifyDetectedFailed(GestureRecognizer workingRecognizer)
        {
            var otherRecognizers = _recognizers.Where(g => g != workingRecognizer);
            foreach (var recognizer in otherRecognizers)
            {
                recognizer.DetectFailed();
            }
        }
    }
}
