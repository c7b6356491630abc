// Stand-in for the Android host: Javax.Microedition.Khronos.Egl (EGL 1.0). There is no GL here: a display, a
// config, a context and a pbuffer surface are handed out as placeholders, and every call succeeds.
namespace Javax.Microedition.Khronos.Egl
{
    /// <summary>
    /// Displays, configs, contexts and surfaces are plain placeholder objects made fresh on each
    /// call, and each context gets its own recording GL object. Nothing checks that a display was
    /// initialized or a context made current, as real EGL does before it creates a context.
    /// </summary>
    public interface IEGL : Android.Runtime.IJavaObject { }

    public interface IEGL10 : IEGL
    {
        static Java.Lang.Object EglDefaultDisplay { get; } = new Java.Lang.Object();
        static EGLDisplay EglNoDisplay { get; } = new EGLDisplay();
        static EGLContext EglNoContext { get; } = new EGLContext();

        bool EglChooseConfig(EGLDisplay display, int[] attribList, EGLConfig[] configs, int configSize, int[] numConfig);
        EGLContext EglCreateContext(EGLDisplay display, EGLConfig config, EGLContext shareContext, int[] attribList);
        EGLSurface EglCreatePbufferSurface(EGLDisplay display, EGLConfig config, int[] attribList);
        EGLDisplay EglGetDisplay(Java.Lang.Object nativeDisplay);
        bool EglInitialize(EGLDisplay display, int[] majorMinor);
        bool EglMakeCurrent(EGLDisplay display, EGLSurface draw, EGLSurface read, EGLContext context);
    }

    public class EGLConfig : Java.Lang.Object { }

    public class EGLDisplay : Java.Lang.Object { }

    public class EGLSurface : Java.Lang.Object { }

    public class EGLContext : Java.Lang.Object
    {
        private static readonly Egl10 egl = new Egl10();

        public static IEGL EGL => egl;

        public Opengles.IGL GL { get; } = new Opengles.Gl10();

        private sealed class Egl10 : Java.Lang.Object, IEGL10
        {
            // One config matches whatever is asked.
            public bool EglChooseConfig(EGLDisplay display, int[] attribList, EGLConfig[] configs, int configSize, int[] numConfig)
            {
                if (configs != null && configSize > 0) configs[0] = new EGLConfig();
                if (numConfig != null) numConfig[0] = 1;
                return true;
            }

            public EGLContext EglCreateContext(EGLDisplay display, EGLConfig config, EGLContext shareContext, int[] attribList) => new EGLContext();

            public EGLSurface EglCreatePbufferSurface(EGLDisplay display, EGLConfig config, int[] attribList) => new EGLSurface();

            public EGLDisplay EglGetDisplay(Java.Lang.Object nativeDisplay) => new EGLDisplay();

            public bool EglInitialize(EGLDisplay display, int[] majorMinor)
            {
                if (majorMinor != null && majorMinor.Length >= 2)
                {
                    majorMinor[0] = 1;
                    majorMinor[1] = 0;
                }
                return true;
            }

            public bool EglMakeCurrent(EGLDisplay display, EGLSurface draw, EGLSurface read, EGLContext context) => true;
        }
    }
}
