/*
 * Base for every interaction tool managed by a ToolManager. Gesture, touch, drawing, lifecycle and
 * activity-result methods are empty virtual hooks for subclasses. Shared helpers reach the host's
 * model view and Coordinate through the manager, convert points and lengths between device and
 * logical space, and push or select other tools. Finish restores the earlier tool when the manager
 * reports that a tool was pushed.
 */
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using System;

namespace Gartatec.Fep.Tools
{
    public abstract class Tool
    {
        /// <summary>
        /// Read through the manager, so it gives whichever tool is active now, not necessarily this
        /// one.
        /// </summary>
        protected Tool CurrentTool { get { return _toolManager.CurrentTool; } }
        protected Paint Paint { get; private set; }
        /// <summary>
        /// One Paint and one Path per tool instance, created in the constructor for reuse by
        /// drawing code.
        /// </summary>
        protected Path ReusePath { get; private set; }
        /// <summary>
        /// Re-read from the activity's default shared preferences on every access.
        /// </summary>
        protected AlignOption AlignOption { get { return Host.Activity.GetDefaultSharedPreferences().GetAlignOption(); } }
        protected Tool(ToolManager toolManager)
        {
            Paint = new Paint();
            ReusePath = new Path();
            _toolManager = toolManager;
        }

   

        public virtual void Draw(Canvas canvas)
        {
        }

        public virtual void TouchDown(Android.Views.MotionEvent e) { }

        public virtual void TouchUp(Android.Views.MotionEvent e) { }

        public virtual void TouchCancel(Android.Views.MotionEvent e) { }

        public virtual void Tap(TapGestureRecognizer gestureRecognizer)
        {
            
        }

        public virtual void LongPress(LongPressGestureRecognizer gestureRecognizer)
        {
        }

        public virtual void DoubleTap(TapGestureRecognizer gestureRecognizer)
        {
            
        }

        public virtual void Pan(PanGestureRecognizer gestureRecognizer)
        {
            
        }

        public virtual void DoublePan(PanGestureRecognizer gestureRecognizer)
        {
            
        }

        public virtual void Pinch(PinchGestureRecognizer gestureRecognizer)
        {
        }

        public virtual void Enter(params object[] args)
        {
        }

        public virtual void Leave()
        {
        }

        /// <summary>
        /// Restores the previous tool when one was pushed; otherwise the base implementation does
        /// nothing.
        /// </summary>
        public virtual void Finish()
        {
            TryRestoreState();
        }

        public virtual void WillPushTool(Type toolType)
        {
        }

        public virtual void RestoredFrom(Type toolType, params object[] args)
        {

        }

        protected IToolHost Host { get { return _toolManager.Host; } }

        private ToolManager _toolManager;

        protected Android.Views.View View { get { return Host.ModelView; } }

        protected ToolManager ToolManager { get { return _toolManager; } }

        protected Coordinate Coordinate { get { return Host.Coordinate; } }

        protected void RefreshModelView()
        {
            Host.ModelView.Invalidate();
        }

        protected Point2d DeviceToLogical(Point2d point)
        {
            return Coordinate.DeviceToLogical(point);
        }

        protected Point2d LogicalToDevice(Point2d point)
        {
            return Coordinate.LogicalToDevice(point);
        }

        /// <summary>
        /// Returns an Android RectF, ready for drawing on a Canvas.
        /// </summary>
        protected RectF LogicalToDevice(Rect2d rect)
        {
            return Coordinate.LogicalToDevice(rect).ToRectF();
        }

        protected float LogicalToDevice(double length)
        {
            // The double result is narrowed to float for Android drawing calls.
            return (float)Coordinate.LogicalToDevice(length);
        }

        protected double DeviceToLogical(float length)
        {
            return Coordinate.DeviceToLogical(length);
        }

        protected Point2d GetLogicalPoint(Android.Views.MotionEvent e)
        {
            var p = e.GetLocation();
            return Coordinate.DeviceToLogical(p);
        }

        protected Point2d GetLogicalPoint(GestureRecognizer gestureRecognizer)
        {
            return GetLogicalPoint(gestureRecognizer.MotionEvent);
        }

        /// <summary>
        /// Shifts the touch 48 device pixels up and left before converting, so a touch at (200,
        /// 300) becomes (152, 252) and is then mapped to logical units.
        /// </summary>
        protected Point2d GetOffsetedPoint(Android.Views.MotionEvent e)
        {
            Point2d center = e.GetLocation();
            center = new Point2d(center.X - 48, center.Y - 48);
            return DeviceToLogical(center);
        }

        protected void Push(Type toolType, params object[] args)
        {
            _toolManager.Push(toolType, args);
        }

        protected void Select(Type toolType, params object[] args)
        {
            _toolManager.Select(toolType, args);
        }

        /// <summary>
        /// Returns whether a restore happened; args are handed on to the manager's RestoreState.
        /// </summary>
        public bool TryRestoreState(params Object[] args)
        {
            if (this.ToolManager.IsToolPushed)
            {
                 _toolManager.RestoreState(args);
                 return true;
            }

            return false;
        }

        public virtual void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
        {
        }
    }
}
