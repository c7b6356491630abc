// Stand-in for the Android host: Android.Hardware.Display.DisplayManager. The host's one display never changes,
// so a registered listener is kept and never called.
using System.Collections.Generic;

namespace Android.Hardware.Display
{
    public class DisplayManager : Java.Lang.Object
    {
        private readonly List<IDisplayListener> listeners = new List<IDisplayListener>();

        internal DisplayManager() { }

        public void RegisterDisplayListener(IDisplayListener listener, Android.OS.Handler handler) => listeners.Add(listener);

        public void UnregisterDisplayListener(IDisplayListener listener) => listeners.Remove(listener);

        public interface IDisplayListener
        {
            void OnDisplayAdded(int displayId);
            void OnDisplayChanged(int displayId);
            void OnDisplayRemoved(int displayId);
        }
    }
}
