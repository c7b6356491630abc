// Stand-in for the Android host: the enumerations of Android.Views, with the platform's values.
using System;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        FillHorizontal = 7,
        CenterVertical = 16,
        Top = 48,
        Bottom = 80,
        FillVertical = 112,
        Center = 17,
        Fill = 119,
        Start = 8388611,
        End = 8388613,
        HorizontalGravityMask = 7,
        VerticalGravityMask = 112,
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824,
        AtMost = -2147483648,
    }

    public enum FocusSearchDirection
    {
        Left = 17,
        Right = 66,
        Down = 130,
    }

    [Flags]
    public enum SoftInput
    {
        StateAlwaysHidden = 3,
        StateAlwaysVisible = 5,
        AdjustPan = 32,
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        AltFocusableIm = 131072,
    }

    public enum SurfaceOrientation
    {
        Rotation0 = 0,
    }

    [Flags]
    public enum MetaKeyStates
    {
        None = 0,
    }

    public enum Keycode
    {
        Back = 4,
        Enter = 66,
        Del = 67,
        Escape = 111,
    }

    public enum KeyEventActions
    {
        Down = 0,
    }

    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
    }
}
