// Stand-in for the Android host: GLSurfaceView, the view class. There is no GL thread or surface: when
// the view is laid out its renderer gets OnSurfaceCreated and OnSurfaceChanged, and each RequestRender
// (or size change) one OnDrawFrame, on the UI loop, with the recording GL stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;

namespace Android.Opengl
{
    public enum Rendermode
    {
        WhenDirty = 0,
        Continuously = 1,
    }

    public class GLSurfaceView : Android.Views.View
    {

        private IRenderer renderer;
        private readonly IGL10 gl = new Gl10();
        private bool created, posted, paused;

        public GLSurfaceView(Context context) : base(context) { }

        public GLSurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected GLSurfaceView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// The mode is stored but never read, so Continuously draws no more often than WhenDirty;
        /// Android redraws continuously in that mode without being asked.
        /// </summary>
        public Rendermode RenderMode { get; set; } = Rendermode.Continuously;

        public int ContextClientVersion { get; private set; } = 1;

        /// <summary>How many frames the renderer has drawn.</summary>
        public int FrameCount { get; private set; }

        /// <summary>The GL calls its renderer made in its last frame.</summary>
        public IReadOnlyList<string> LastFrame { get; private set; }

        /// <summary>
        /// This can be called at any time here, while Android throws IllegalStateException once
        /// SetRenderer has been called.
        /// </summary>
        public void SetEGLContextClientVersion(int version) => ContextClientVersion = version;

        public void SetRenderer(IRenderer value)
        {
            if (renderer != null) throw new Java.Lang.IllegalStateException("setRenderer has already been called for this instance.");
            renderer = value;
            RequestRender();
        }

        public void RequestRender()
        {
            if (posted || renderer == null) return;
            posted = true;
            Android.App.ActivityThread.Post(() =>
            {
                posted = false;
                if (paused || !IsAttachedToWindow || Width <= 0 || Height <= 0) return;
                if (!created)
                {
                    created = true;
                    renderer.OnSurfaceCreated(gl, new EGLConfig());
                    renderer.OnSurfaceChanged(gl, Width, Height);
                }
                FrameCount++;
                int from = OpenTK.Graphics.GLRecorder.Count;
                renderer.OnDrawFrame(gl);
                LastFrame = OpenTK.Graphics.GLRecorder.Calls.TakeLast(OpenTK.Graphics.GLRecorder.Count - from).ToList();
            });
        }

        public void QueueEvent(Action r) => Android.App.ActivityThread.Post(r);

        public virtual void OnPause() => paused = true;

        public virtual void OnResume()
        {
            paused = false;
            RequestRender();
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            if (created && renderer != null) renderer.OnSurfaceChanged(gl, w, h);
            RequestRender();
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            RequestRender();
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            created = false;
        }

        public interface IRenderer
        {
            void OnDrawFrame(IGL10 gl);

            void OnSurfaceChanged(IGL10 gl, int width, int height);

            void OnSurfaceCreated(IGL10 gl, EGLConfig config);
        }
    }
}
