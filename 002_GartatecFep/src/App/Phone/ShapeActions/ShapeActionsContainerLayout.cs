/*
 * Hosts one shape action panel at a time and lets the user drag it vertically over the lower part
 * of its parent. SetShapeActionsContent swaps the panel in, measures and positions it, and records
 * the drag limits that OnTouchEvent uses to clamp the top margin. The container stays invisible
 * until a panel is set while it has a parent. ShowingCurrentShapeActions lets the owner check
 * whether the shown panel already matches a selection.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.App.Phone.ShapeActions {
    public class ShapeActionsContainerLayout : FrameLayout {
        private ShapeActionsLayout _shapeActionsLayout;
        private FrameLayout _contentLayout;

        public Action OnLayoutClosed { get; set; }
        /// <summary>
        /// Drag limits in pixels, set by SetShapeActionsContent; both are 0 until then.
        /// </summary>
        private int _minTopMargin;
        private int _maxTopMargin;
        /// <summary>
        /// Last raw screen Y of the pointer, so each move applies only the distance since the
        /// previous event.
        /// </summary>
        private int _lastY;

        public ShapeActionsContainerLayout(Context context) : this(context, null) {
        }

        public ShapeActionsContainerLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) {
        }

        public ShapeActionsContainerLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context,
            attrs, defStyleAttr, 0) {
        }

        public ShapeActionsContainerLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) :
            base(context, attrs, defStyleAttr, defStyleRes) {
            Initialize();
        }

        private void Initialize() {
            this.Visibility = ViewStates.Invisible;
            var layout = LayoutInflater.From(Context)
                .Inflate(Resource.Layout.ShapeActionsContainerLayout, this, true);
            var pnlBackground = layout.FindViewById(Resource.Id.panelBackground);
            _contentLayout = layout.FindViewById<FrameLayout>(Resource.Id.contentLayout);
            var btnClose = layout.FindViewById(Resource.Id.button_Close);

            btnClose.Click += (s, e) => OnLayoutClosed?.Invoke();
        }

        /// <summary>
        /// Returns false when no panel is set; otherwise compares the shapes in order and by
        /// reference with the panel's own shapes.
        /// </summary>
        public bool ShowingCurrentShapeActions(IList<IShape> shapes) {
            if (_shapeActionsLayout == null) {
                return false;
            }

            return _shapeActionsLayout.MatchShapes(shapes);
        }

        public bool ShowingCurrentShapeActions(IShape shape) {
            var shapes = new List<IShape> {shape};
            return ShowingCurrentShapeActions(shapes);
        }

        public void SetShapeActionsContent(ShapeActionsLayout view) {
            _contentLayout.RemoveAllViews();
            _shapeActionsLayout = view;
            if (view == null || Parent == null) {
                this.Visibility = ViewStates.Invisible;
                return;
            }

            _contentLayout.AddView(view);
            var screenWidth = DeviceUtil.GetScreenWidth(Context);
            var parentHeight = (Parent as View).Height;
            // Measures with the screen width as a ceiling and an unlimited height to learn the
            // panel's natural height.
            this.Measure(MeasureSpec.MakeMeasureSpec(screenWidth, MeasureSpecMode.AtMost),
                MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));

            var layoutParams = (LayoutParams) LayoutParameters;
            // At first only the bottom sixth of the parent is covered. With a parent 1200 px tall
            // the top margin is 1000, so 200 px of the panel shows.
            layoutParams.TopMargin = parentHeight * 5 / 6;
            layoutParams.Height = MeasuredHeight;
            LayoutParameters = layoutParams;
            this.Visibility = ViewStates.Visible;

            // The minimum margin reveals the whole panel, and the maximum keeps a strip of
            // DeviceUtil.Dip2Px(Context, 40) pixels visible. With a 1200 px parent and a 500 px
            // panel, the margin can go as low as 700.
            _minTopMargin = parentHeight - MeasuredHeight;
            _maxTopMargin = parentHeight - DeviceUtil.Dip2Px(Context, 40);
        }

        public override bool OnTouchEvent(MotionEvent e) {
            switch (e.Action) {
                case MotionEventActions.Down:
                    _lastY = (int) e.RawY;
                    break;
                case MotionEventActions.Move: {
                    // RawY is in screen coordinates, so the offset is not skewed by the view
                    // itself moving during the drag.
                    var offset = (int) (e.RawY - _lastY);
                    var layoutParams = (LayoutParams) LayoutParameters;
                    var margin = layoutParams.TopMargin + offset;
                    // The upper bound is applied first and the lower bound last. If the panel is
                    // taller than the parent minus the strip, the minimum therefore wins.
                    if (margin > _maxTopMargin) {
                        margin = _maxTopMargin;
                    }

                    if (margin < _minTopMargin) {
                        margin = _minTopMargin;
                    }

                    layoutParams.TopMargin = margin;
                    LayoutParameters = layoutParams;
                    _lastY = (int) e.RawY;
                    break;
                }
            }

            // Returning true for every event, including Down, makes the following Move events
            // arrive here and consumes the touches.
            return true;
        }
    }
}
