// Stand-in for the Android host: ViewTreeObserver. The UI loop calls its global-layout and pre-draw
// listeners after it lays out a window (ActivityThread.LayoutWindows).
using System;
using System.Collections.Generic;

namespace Android.Views
{
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        private readonly List<IOnGlobalLayoutListener> globalLayout = new List<IOnGlobalLayoutListener>();
        private readonly List<IOnPreDrawListener> preDraw = new List<IOnPreDrawListener>();

        public event EventHandler GlobalLayout;

        public event EventHandler<PreDrawEventArgs> PreDraw;

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => globalLayout.Add(listener);

        /// <summary>Called by the UI loop after a layout pass.</summary>
        public void DispatchOnGlobalLayout()
        {
            foreach (var l in globalLayout.ToArray()) l.OnGlobalLayout();
            GlobalLayout?.Invoke(this, EventArgs.Empty);
            foreach (var l in preDraw.ToArray()) l.OnPreDraw();
            PreDraw?.Invoke(this, new PreDrawEventArgs(true));
        }

        public interface IOnGlobalLayoutListener
        {
            void OnGlobalLayout();
        }

        public interface IOnPreDrawListener
        {
            bool OnPreDraw();
        }

        public class PreDrawEventArgs : EventArgs
        {
            public PreDrawEventArgs(bool handled) { Handled = handled; }

            public bool Handled { get; set; }
        }
    }
}
