// Stand-in for the Android host: MotionEvent and KeyEvent. The host's `touch` command makes a single-finger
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
        Outside = 4,
        PointerDown = 5,
        PointerUp = 6,
        HoverMove = 7,
        Scroll = 8,
        HoverEnter = 9,
        HoverExit = 10,
        Pointer1Down = 5,
        Pointer1Up = 6,
        Pointer2Down = 261,
        Pointer2Up = 262,
        Pointer3Down = 517,
        Pointer3Up = 518,
        Mask = 255,
        PointerIdMask = 65280,
        PointerIndexMask = 65280,
        PointerIdShift = 8,
        PointerIndexShift = 8,
    }

    public enum MotionEventToolType
    {
        Unknown = 0,
        Finger = 1,
        Stylus = 2,
        Mouse = 3,
        Eraser = 4,
    }

    [Flags]
    public enum MotionEventButtonState
    {
        Primary = 1,
        Secondary = 2,
        Tertiary = 4,
        StylusPrimary = 32,
        StylusSecondary = 64,
    }

    public abstract class InputEvent : Java.Lang.Object
    {
        public int DeviceId { get; set; }

        public int Source { get; set; }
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

        public static MotionEvent Obtain(long downTime, long eventTime, int action, float x, float y, int metaState) =>
            Obtain(downTime, eventTime, (MotionEventActions)action, x, y, (MetaKeyStates)metaState);

        /// <summary>An event with several fingers at (x, y) each, for the app's multi-touch gestures.</summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, IList<(int Id, float X, float Y)> points)
        {
            var e = new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action };
            foreach (var p in points) e.pointers.Add((p.Id, p.X, p.Y, MotionEventToolType.Finger));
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

        public static MotionEvent ObtainNoHistory(MotionEvent other) => Obtain(other);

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

        public int HistorySize => 0;

        public float XPrecision => 1f;

        public float YPrecision => 1f;

        public float GetX() => GetX(0);

        public float GetY() => GetY(0);

        public float GetX(int pointerIndex) => pointers[pointerIndex].X + offsetX;

        public float GetY(int pointerIndex) => pointers[pointerIndex].Y + offsetY;

        public float X => GetX();

        public float Y => GetY();

        public float RawX { get => rawSet ? rawX : pointers[0].X; private set { rawX = value; rawSet = true; } }

        public float RawY { get => rawSet ? rawY : pointers[0].Y; private set { rawY = value; rawSet = true; } }

        public float GetRawX(int pointerIndex) => pointers[pointerIndex].X;

        public float GetRawY(int pointerIndex) => pointers[pointerIndex].Y;

        public float GetPressure() => 1f;

        public float GetPressure(int pointerIndex) => 1f;

        public float Pressure => 1f;

        public float GetSize(int pointerIndex) => 0.1f;

        public int GetPointerId(int pointerIndex) => pointers[pointerIndex].Id;

        public int FindPointerIndex(int pointerId) => pointers.FindIndex(p => p.Id == pointerId);

        public MotionEventToolType GetToolType(int pointerIndex) => pointers[pointerIndex].Tool;

        public float GetHistoricalX(int pointerIndex, int pos) => GetX(pointerIndex);

        public float GetHistoricalY(int pointerIndex, int pos) => GetY(pointerIndex);

        public void OffsetLocation(float deltaX, float deltaY)
        {
            if (!rawSet) { rawX = pointers.Count > 0 ? pointers[0].X : 0; rawY = pointers.Count > 0 ? pointers[0].Y : 0; rawSet = true; }
            offsetX += deltaX;
            offsetY += deltaY;
        }

        public void SetLocation(float x, float y) => OffsetLocation(x - GetX(), y - GetY());

        public void SetAction(MotionEventActions action) => Action = action;

        public void Recycle() { }

        public override string ToString() => "MotionEvent { action=" + Action + ", x=" + GetX() + ", y=" + GetY() + " }";
    }

    public class KeyEvent : InputEvent
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }

        public int RepeatCount { get; set; }

        public bool IsShiftPressed => false;

        public bool IsCtrlPressed => false;

        public int UnicodeChar => KeyCode >= Keycode.Num0 && KeyCode <= Keycode.Num9 ? '0' + (KeyCode - Keycode.Num0) : 0;
    }
}
