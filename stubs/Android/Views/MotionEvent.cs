// Stand-in for the Android host: MotionEvent and KeyEvent. The host's `touch` command makes a one- or two-finger
// MotionEvent; the app's gesture code can obtain and copy them as on the phone.
using System;
using System.Collections.Generic;

namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        PointerDown = 5,
        PointerUp = 6,
    }

    public enum MotionEventToolType
    {
        Finger = 1,
    }

    /// <summary>
    /// Has no members, so ButtonState stays zero on every event made here, whereas Android reports
    /// the pressed mouse or stylus buttons.
    /// </summary>
    [Flags]
    public enum MotionEventButtonState
    {
    }

    public abstract class InputEvent : Java.Lang.Object
    {
    }

    public sealed class MotionEvent : InputEvent
    {
        private readonly List<(int Id, float X, float Y, MotionEventToolType Tool)> pointers = new List<(int, float, float, MotionEventToolType)>();
        private float offsetX, offsetY;

        private MotionEvent() { }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState)
        {
            var e = new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, MetaState = metaState };
            e.pointers.Add((0, x, y, MotionEventToolType.Finger));
            return e;
        }

        /// <summary>The host's: an event with a finger at each point, the first being pointer 0 (a two-finger gesture).</summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float[] xs, float[] ys, MetaKeyStates metaState)
        {
            var e = new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, MetaState = metaState };
            for (int i = 0; i < xs.Length; i++) e.pointers.Add((i, xs[i], ys[i], MotionEventToolType.Finger));
            return e;
        }

        public static MotionEvent Obtain(MotionEvent other)
        {
            var e = new MotionEvent
            {
                DownTime = other.DownTime, EventTime = other.EventTime, Action = other.Action, MetaState = other.MetaState,
                ButtonState = other.ButtonState, offsetX = other.offsetX, offsetY = other.offsetY, RawX = other.RawX, RawY = other.RawY,
                rawSet = other.rawSet,
            };
            e.pointers.AddRange(other.pointers);
            return e;
        }

        private bool rawSet;
        private float rawX, rawY;

        public MotionEventActions Action { get; set; }

        public MotionEventActions ActionMasked => (MotionEventActions)((int)Action & 0xff);

        public int ActionIndex => ((int)Action & 0xff00) >> 8;

        public long DownTime { get; private set; }

        public long EventTime { get; private set; }

        public MetaKeyStates MetaState { get; private set; }

        public MotionEventButtonState ButtonState { get; private set; }

        public int PointerCount => pointers.Count;

        public float GetX() => GetX(0);

        public float GetY() => GetY(0);

        public float GetX(int pointerIndex) => pointers[pointerIndex].X + offsetX;

        public float GetY(int pointerIndex) => pointers[pointerIndex].Y + offsetY;

        public float RawX { get => rawSet ? rawX : pointers[0].X; private set { rawX = value; rawSet = true; } }

        public float RawY { get => rawSet ? rawY : pointers[0].Y; private set { rawY = value; rawSet = true; } }

        public MotionEventToolType GetToolType(int pointerIndex) => pointers[pointerIndex].Tool;

        public void OffsetLocation(float deltaX, float deltaY)
        {
            if (!rawSet) { rawX = pointers.Count > 0 ? pointers[0].X : 0; rawY = pointers.Count > 0 ? pointers[0].Y : 0; rawSet = true; }
            offsetX += deltaX;
            offsetY += deltaY;
        }

        public override string ToString() => "MotionEvent { action=" + Action + ", x=" + GetX() + ", y=" + GetY() + " }";
    }

    public class KeyEvent : InputEvent
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }
}
