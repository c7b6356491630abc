// Stand-in for the Android host: the soft keyboard. There is none; the manager remembers whether it was
// asked to show or hide it.
using System;

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        ImeNull = 0,
        Unspecified = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
        Previous = 7,
        ImeMaskAction = 255,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    [Flags]
    public enum ShowSoftInputFlags
    {
        None = 0,
        Implicit = 1,
        Forced = 2,
    }

    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();

        /// <summary>Whether the stand-in keyboard is up.</summary>
        public bool IsShowing { get; private set; }

        public bool IsAcceptingText => IsShowing;

        public bool IsActive => IsShowing;

        public bool IsActiveView(View view) => IsShowing && view != null && view.IsFocused;

        public bool ShowSoftInput(View view, ShowFlags flags) { IsShowing = true; return true; }

        public bool ShowSoftInput(View view, ShowSoftInputFlags flags) { IsShowing = true; return true; }

        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) { bool was = IsShowing; IsShowing = false; return was; }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsShowing = !IsShowing;

        public void RestartInput(View view) { }
    }
}
