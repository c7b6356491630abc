// Stand-in for the Tango scan's camera renderer: keeps the wall markers and matrices, draws nothing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Opengl;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;
using OpenTK.Graphics.ES10;

namespace Gartatec.Fep.Tangos.OpenGl
{
    /// <summary>
    /// The colour camera image with a marker on each measured wall.
    /// </summary>
    public class OpenGlAugmentedRealityRenderer : Java.Lang.Object, GLSurfaceView.IRenderer
    {
        /// <summary>
        /// The most walls one room can have markers for.
        /// </summary>
        public const int MAX_WALL_COUNT = 20;

        private readonly Context _context;
        private readonly List<float[]> _shapes = new List<float[]>();
        private float[] _projectionMatrix;
        private float[] _viewMatrix;

        /// <summary>
        /// Runs at the start of every frame, on the GL thread.
        /// </summary>
        public Action PreRenderAction { get; set; }

        /// <summary>
        /// The texture the colour camera is connected to; 0 until the surface exists.
        /// </summary>
        public int TextureId { get; private set; }

        public bool ProjectionMatrixConfigured => _projectionMatrix != null;

        public float[] ProjectionMatrix
        {
            set { _projectionMatrix = value; }
        }

        public float[] ViewMatrix
        {
            set { _viewMatrix = value; }
        }

        public OpenGlAugmentedRealityRenderer(Context context)
        {
            _context = context;
        }

        public void AddShape(float[] transform)
        {
            lock (_shapes)
            {
                _shapes.Add(transform);
            }
        }

        public void RemoveLastShape()
        {
            lock (_shapes)
            {
                if (_shapes.Count > 0)
                {
                    _shapes.RemoveAt(_shapes.Count - 1);
                }
            }
        }

        public void ClearShapes()
        {
            lock (_shapes)
            {
                _shapes.Clear();
            }
        }

        public void UpdateColorCameraTextureUv(int rotation)
        {
        }

        public void OnSurfaceCreated(IGL10 gl, EGLConfig config)
        {
            GL.GenTextures(1, out uint texture);
            TextureId = (int)texture;
        }

        public void OnSurfaceChanged(IGL10 gl, int width, int height)
        {
        }

        public void OnDrawFrame(IGL10 gl)
        {
            PreRenderAction?.Invoke();
        }
    }
}
