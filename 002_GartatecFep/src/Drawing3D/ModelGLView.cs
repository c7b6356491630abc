/*
 * Android GL surface view that hosts ModelGlRenderer, draws only on request, and turns touch input
 * into pan, rotate and pinch-zoom calls on the renderer. A small state machine in OnTouchEvent
 * classifies each gesture. A first finger that moves far enough starts a pan, and a second finger
 * arriving before that starts a pinch.
 */
using Android.Content;
using Android.Opengl;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Javax.Microedition.Khronos.Egl;
using Javax.Microedition.Khronos.Opengles;
using OpenTK;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Tangos.utils;
using System;

namespace Gartatec.Fep.Drawing3D
{
    public class ModelGLView : GLSurfaceView
    {
        const float MIN_DISTANCE_TO_PAN = 5;
        public ModelGlRenderer? Renderer { get; private set; }

        public ModelGLView(Context context) : base(context)
        {
            Initialize();
        }

        public ModelGLView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        private void Initialize()
        {
            Renderer = new ModelGlRenderer();
            SetRenderer(Renderer);
            // Frames are drawn only on RequestRender, which the touch handler calls after each pan
            // or pinch change.
            RenderMode = Rendermode.WhenDirty;
        }

        public LayerContext? LayerContext {
            get 
            { 
                return Renderer?.LayerContext; 
            }

            set {
                if (Renderer != null)
                {
                    Renderer.LayerContext = value;
                }
            }
        }
        

        #region TouchEvent
        /// <summary>
        /// Stays None until a gesture is recognised; Pan and Pinch last until the final finger
        /// lifts.
        /// </summary>
        private enum TouchState { None, Pan, Pinch }

        private TouchState _touchState;

        public override bool OnTouchEvent(MotionEvent e)
        {
            float x = (float)e.GetX();
            float y = (float)e.GetY();
            Android.Util.Log.Info("ModelGLView", e.ActionMasked.ToString());
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    _touchState = TouchState.None;
                    _downX = e.GetX();
                    _downY = e.GetY();
                    break;
                
                // A second finger starts a pinch only if no pan has begun; the distance and scale
                // at that moment are the reference for later moves.
                case MotionEventActions.PointerDown:
                    if (TouchState.None == _touchState || TouchState.Pinch == _touchState)
                    {
                        _touchState = TouchState.Pinch;
                        _downDistance = GetDistance(e);
                        _downScale = Renderer.Scale;
                    }
                    break;

                case MotionEventActions.Move:
                    // The first move of at least 5 pixels on either axis from the down point
                    // starts a pan; smaller moves are ignored.
                    if (TouchState.None == _touchState 
                        && EnoughToPan(x,y))
                    {
                        _touchState = TouchState.Pan;
                        Renderer.TouchBegin(x,y);
                    }
                    else if (TouchState.Pan == _touchState)
                    {
                        Renderer.TouchMove(x, y, Height, Width);
                        RequestRender();
                    }
                    else if(TouchState.Pinch == _touchState && e.PointerCount>1)
                    {
                        // Zoom is relative to the pinch start; e.g. fingers 100 px apart at the
                        // start and 150 px now, with a start scale of 2, ask for 3, which the
                        // engine clamps to 1..10.
                        float factor = GetDistance(e) / _downDistance;
                        Renderer.Scale = factor * _downScale;
                        RequestRender();
                    }
                    break;

                // Only the final Up ends the gesture; PointerUp is not handled, so a pinch stays a
                // pinch while one finger remains, and single-pointer moves then do nothing.
                case MotionEventActions.Up:
                    if (TouchState.Pan == _touchState)
                    {
                        Renderer.TouchUp(x, y);
                    }
                    _touchState = TouchState.None;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Distance between the first two pointers; it is only called when a second pointer exists.
        /// </summary>
        private float GetDistance(MotionEvent e)
        {
            return (float)PolygonUtils.GetLineLength(e.GetX(0), e.GetY(0),
                 e.GetX(1), e.GetY(1));
        }

        private float _downX;
        private float _downY;
        private float _downDistance;
        private float _downScale;

        private bool EnoughToPan(float x,float y)
        {
            if(Math.Abs(x-_downX)>=MIN_DISTANCE_TO_PAN || Math.Abs(y-_downY)>=MIN_DISTANCE_TO_PAN)
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
