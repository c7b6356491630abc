/*
 * Adapts the GLSurfaceView renderer callbacks to MultisampleRenderEngine and forwards the view's
 * touch and scale changes to it. The model is built once, from whatever LayerContext holds when
 * the first surface is created, and is drawn on every frame.
 */
using Android.Opengl;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;
using OpenTK;
using Gartatec.Fep.ViewModels;
using System;

namespace Gartatec.Fep.Drawing3D
{
    public class ModelGlRenderer : Java.Lang.Object, GLSurfaceView.IRenderer
    {
        private MultisampleRenderEngine _engine;
        private Model3D? _model3d;

        public LayerContext? LayerContext { get; set; }


        public float Scale
        {
            get => _engine.Scale;

            set
            {
                _engine.Scale = value;
            }
        }


        public bool Spinning
        {
            get => _engine.Spinning; 
            set
            {
                _engine.Spinning = value;
            }
        }

        public ModelGlRenderer()
        {
            _engine = new MultisampleRenderEngine();
        }

        public void OnDrawFrame(IGL10 gl)
        {
            _engine.Render(_model3d);
        }

        public void OnSurfaceChanged(IGL10 gl, int width, int height)
        {
            // Engine setup runs on every size change, which also resets orientation, pan and zoom
            // to the starting view, before the projection and trackball size are set.
            _engine.OnSurfaceCreated();
            _engine.OnSurfaceChanged(gl, width, height);
            _engine.InitializeHittestContest(width, height);
        }

        public void OnSurfaceCreated(IGL10 gl, EGLConfig config)
        {
            // Skipped once a model exists, so a later surface re-creation keeps the first model.
            if (_model3d == null)
            {
                Model3dGenerater generater = new Model3dGenerater();
                _model3d = generater.Create(LayerContext);
            }
        }

        public void TouchBegin(float x, float y)
        {
            Vector2 pt = new Vector2(x,y);
            _engine.TouchBegin(pt);
        }

        public void TouchMove(float x, float y, int viewHeight, int viewWidth)
        {
            Vector2 pt = new Vector2(x, y);
            _engine.TouchMove(pt,viewHeight,viewWidth);
        }

        public void TouchUp(float x, float y)
        {
            Vector2 pt = new Vector2(x, y);
            _engine.TouchUp(pt);
        }

        public void Reset()
        {
            // Restores the starting view and draws once with it.
            _engine.ResetTransform();
            _engine.Render(_model3d);
        }
    }
}
