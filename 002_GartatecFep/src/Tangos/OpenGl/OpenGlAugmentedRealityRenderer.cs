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
    /// Draws the colour camera image full screen and, over it, a marker square on each measured
    /// wall, seen through the camera's projection and view matrices.
    /// </summary>
    public class OpenGlAugmentedRealityRenderer : Java.Lang.Object, GLSurfaceView.IRenderer
    {
        /// <summary>
        /// The most walls one room can have markers for.
        /// </summary>
        public const int MAX_WALL_COUNT = 20;

        /// <summary>
        /// Half the side of a wall marker, in metres.
        /// </summary>
        private const float MARKER_HALF_SIZE = 0.15f;

        private static readonly float[] QUAD_VERTICES = { -1, -1, 0, 1, -1, 0, -1, 1, 0, 1, 1, 0 };
        private static readonly float[] MARKER_VERTICES =
        {
            -MARKER_HALF_SIZE, -MARKER_HALF_SIZE, 0, MARKER_HALF_SIZE, -MARKER_HALF_SIZE, 0,
            -MARKER_HALF_SIZE, MARKER_HALF_SIZE, 0, MARKER_HALF_SIZE, MARKER_HALF_SIZE, 0
        };

        private readonly Context _context;
        private readonly List<float[]> _shapes = new List<float[]>();
        private float[] _projectionMatrix;
        private float[] _viewMatrix = Identity();
        private float[] _cameraTextureUv = { 0, 1, 1, 1, 0, 0, 1, 0 };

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

        /// <summary>
        /// Turns the camera image with the display: 0 to 3 quarter turns.
        /// </summary>
        public void UpdateColorCameraTextureUv(int rotation)
        {
            float[] corners = { 0, 1, 1, 1, 0, 0, 1, 0 };
            var uv = new float[8];
            for (int i = 0; i < 4; i++)
            {
                float u = corners[2 * i], v = corners[2 * i + 1];
                for (int r = 0; r < rotation % 4; r++)
                {
                    float t = u;
                    u = 1 - v;
                    v = t;
                }
                uv[2 * i] = u;
                uv[2 * i + 1] = v;
            }
            _cameraTextureUv = uv;
        }

        public void OnSurfaceCreated(IGL10 gl, EGLConfig config)
        {
            GL.GenTextures(1, out uint texture);
            TextureId = (int)texture;
            GL.ClearColor(0, 0, 0, 1);
        }

        public void OnSurfaceChanged(IGL10 gl, int width, int height)
        {
            GL.Viewport(0, 0, width, height);
        }

        public void OnDrawFrame(IGL10 gl)
        {
            PreRenderAction?.Invoke();
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            DrawCameraImage();
            if (_projectionMatrix == null)
            {
                return;
            }

            GL.MatrixMode(All.Projection);
            GL.LoadMatrix(_projectionMatrix);
            GL.MatrixMode(All.Modelview);
            GL.Color4(1f, 0.5f, 0f, 0.8f);
            lock (_shapes)
            {
                foreach (var transform in _shapes)
                {
                    GL.LoadMatrix(Multiply(_viewMatrix, transform));
                    DrawQuad(MARKER_VERTICES, null);
                }
            }
        }

        private void DrawCameraImage()
        {
            GL.MatrixMode(All.Projection);
            GL.LoadIdentity();
            GL.MatrixMode(All.Modelview);
            GL.LoadIdentity();
            GL.Enable(All.Texture2D);
            GL.BindTexture(All.Texture2D, (uint)TextureId);
            GL.Color4(1f, 1f, 1f, 1f);
            DrawQuad(QUAD_VERTICES, _cameraTextureUv);
            GL.Disable(All.Texture2D);
        }

        private static unsafe void DrawQuad(float[] vertices, float[] uv)
        {
            fixed (float* v = vertices)
            fixed (float* t = uv)
            {
                GL.EnableClientState(All.VertexArray);
                GL.VertexPointer(3, All.Float, 0, (IntPtr)v);
                if (uv != null)
                {
                    GL.EnableClientState(All.TextureCoordArray);
                    GL.TexCoordPointer(2, All.Float, 0, (IntPtr)t);
                }
                GL.DrawArrays(All.TriangleStrip, 0, 4);
                GL.DisableClientState(All.VertexArray);
                if (uv != null)
                {
                    GL.DisableClientState(All.TextureCoordArray);
                }
            }
        }

        private static float[] Identity()
        {
            return new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        }

        private static float[] Multiply(float[] lhs, float[] rhs)
        {
            var result = new float[16];
            Android.Opengl.Matrix.MultiplyMM(result, 0, lhs, 0, rhs, 0);
            return result;
        }
    }
}
