/*
 * Renders offscreen through EGL. The constructor initialises the default display and picks an
 * 8-bit RGBA config with a 16-bit depth buffer. It then creates a context and a pbuffer surface of
 * the requested size, makes them current, and records the current thread's name. SetRenderer runs
 * a GLSurfaceView renderer's surface-created and surface-changed callbacks against that context.
 * CreateBitmap then draws one frame and reads it back as a Bitmap. Both methods must be called
 * after construction, on a thread with the same name as the constructing thread, and SetRenderer
 * must come first.
 */
using Android.Graphics;
using Android.Opengl;
using Android.Runtime;
using Android.Util;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;
using Java.Lang;
using Matrix = Android.Graphics.Matrix;

namespace Gartatec.Fep.Drawing3D
{
    public class PixelBuffer
    {
        private const string TAG = "PixelBuffer";

        private GLSurfaceView.IRenderer _renderer;
        private readonly int _width, _height;
        private readonly IEGL10 _egl;
        private readonly EGLContext _eglContext;
        private readonly EGLDisplay _eglDisplay;
        private readonly EGLConfig _eglConfig;
        private readonly EGLSurface _eglSurface;
        private readonly IGL10 _gl;
        /// <summary>
        /// Name of the thread that ran the constructor, where the context was made current;
        /// SetRenderer and CreateBitmap compare the caller's thread name against it before touching
        /// GL.
        /// </summary>
        private readonly string _threadOwner;

        public PixelBuffer(int width, int height)
        {
            _width = width;
            _height = height;

            //get egl object
            _egl = EGLContext.EGL.JavaCast<IEGL10>();

            //get default egl display
            _eglDisplay = _egl.EglGetDisplay(IEGL10.EglDefaultDisplay);

            // Stops before EglInitialize when no display is available, so every later EGL call has
            // a valid display.
            if (IEGL10.EglNoDisplay == _eglDisplay)
            {
                throw new Exception("Egl display failed!");
            }

            // EglInitialize writes the major and minor EGL version into this two-element array.
            int[] version = new int[2];

            //struct of EGL_WIDTH   -> width
            //                EGL_HEIGHT  -> height
            //                EGL_NONE
            int[] configAttr = { 0x3057, width, 0x3056, height, 0x3038 };

            if (!_egl.EglInitialize(_eglDisplay, version))
            {
                throw new Exception("Egl intilalize failed!");
            }

            //choose EGL config
            _eglConfig = ChooseConfig(_egl, _eglDisplay);

            // The context shares nothing with any other context and is created with a null
            // attribute list.
            _eglContext = _egl.EglCreateContext(_eglDisplay, _eglConfig, IEGL10.EglNoContext, null);

            //create surface
            _eglSurface = _egl.EglCreatePbufferSurface(_eglDisplay, _eglConfig, configAttr);

            //associate with context 
            _egl.EglMakeCurrent(_eglDisplay, _eglSurface, _eglSurface, _eglContext);
            // The GL object is taken from the context after it is made current, and every renderer
            // callback receives this same object.
            _gl = _eglContext.GL.JavaCast<IGL10>();

            //get current thread name
            _threadOwner = Thread.CurrentThread().Name;
        }

        /// <summary>
        /// The renderer is stored before the thread check, so on a wrong-thread call CreateBitmap
        /// will still see it as set even though its surface callbacks never ran.
        /// </summary>
        public void SetRenderer(GLSurfaceView.IRenderer renderer)
        {
            _renderer = renderer;

            // Does this thread own the OpenGL context?
            if (!Thread.CurrentThread().Name.Equals(_threadOwner))
            {
                Android.Util.Log.Error(TAG, "SetRenderer: this thread does not own the opengl context!");
                return;
            }

            // Call the renderer initialization routines
            _renderer.OnSurfaceCreated(_gl, _eglConfig);
            // Passes the pbuffer size, so the renderer sizes its viewport to exactly the area that
            // ConverteToBitmap reads back.
            _renderer.OnSurfaceChanged(_gl, _width, _height);
        }

        /// <summary>
        /// Returns null and logs an error when no renderer is set or the caller's thread name does
        /// not match; otherwise it draws one frame into the pbuffer and reads the whole surface.
        /// </summary>
        public Bitmap CreateBitmap()
        {
            if (_renderer == null)
            {
                Android.Util.Log.Error(TAG, "CreateBitmap: Renderer was not set!");
                return null;
            }

            // Does this thread own the OpenGL context?
            if (!Thread.CurrentThread().Name.Equals(_threadOwner))
            {
                Android.Util.Log.Error(TAG, "SetRenderer: this thread does not own the opengl context!");
                return null;
            }

            _renderer.OnDrawFrame(_gl);

            var bitmap = ConverteToBitmap(_gl, _width, _height);

            return bitmap;
        }

        private Bitmap ConverteToBitmap(IGL10 gl, int width, int height)
        {
            // One int per pixel, because RGBA with unsigned bytes packs four bytes per pixel; for
            // example, 256 by 128 gives 32768 ints.
            var pixels = Java.Nio.IntBuffer.Allocate(width * height);

            gl.GlReadPixels(0, 0, width, height, GL10.GlRgba, GL10.GlUnsignedByte, pixels);

            //create bitmap
            var orignalBitmap =
                Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            orignalBitmap.CopyPixelsFromBuffer(pixels);

            Matrix matrix = new Matrix();
            // GL returns rows starting from the bottom, while Bitmap rows start at the top; for a
            // height of 4, GL row 0 becomes bitmap row 3.
            matrix.PostScale(1, -1); //flip Vertical

            var bitmap = Bitmap.CreateBitmap(orignalBitmap, 0, 0, width, height, matrix, false);

            // Only the flipped copy is returned, so the intermediate bitmap is recycled here.
            orignalBitmap.Recycle();

            return bitmap;
        }

        /// <summary>
        /// Queries EGL twice: first with a null array to learn how many configs match the
        /// attributes, then with an array of that size to fetch them.
        /// </summary>
        private EGLConfig ChooseConfig(IEGL10 egl, EGLDisplay display)
        {
            int[] attribList = new[]{
                12324, 8,       //EGL_RED_SIZE, 8,
                12323, 8,       //EGL_GREEN_SIZE, 8,
                12322, 8,       //EGL_BLUE_SIZE, 8,
                12321, 8,       //EGL_ALPHA_SIZE, 8,
                12325, 16,      //EGL_DEPTH_SIZE, 16,
                12326, 0,       //EGL_STENCIL_SIZE, 0,
                12344 //EGL_NONE
            };

            //find # of config avaliable
            int[] configCounter = new int[1];
            egl.EglChooseConfig(display, attribList, null, 0, configCounter);
            int counts = configCounter[0];

            //extract config object
            EGLConfig[] configs = new EGLConfig[counts];
            egl.EglChooseConfig(display, attribList, configs, counts, configCounter);

            // EGL returns matching configs in its own sort order, and the first one is taken.
            return configs[0];
        }
    }
}
