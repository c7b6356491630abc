// Stand-in for the Android host: the soft keyboard. There is none; the manager remembers whether it was
// asked to show or hide it.
using System;

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        ImeNull = 0,
        Search = 3,
        Next = 5,
        Done = 6,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
    }

    [Flags]
    public enum ShowFlags
    {
        Forced = 2,
    }

    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();

        /// <summary>Whether the stand-in keyboard is up.</summary>
        public bool IsShowing { get; private set; }

        public bool IsAcceptingText => IsShowing;

        public bool ShowSoftInput(View view, ShowFlags flags) { IsShowing = true; return true; }

        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) { bool was = IsShowing; IsShowing = false; return was; }
    }
}
