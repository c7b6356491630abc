/*
 * Implements a bottom sheet that the user drags by a handle view. The handle and a tab row stay
 * visible at the bottom of the parent, while a content container below them is sized to fill the
 * rest of the parent. The sheet is moved with OffsetTopAndBottom rather than by changing its
 * layout params, so OnLayout reapplies the offset from _visibleHeight whenever the bounds change.
 * The drag handler keeps _visibleHeight in step with the current position. Tab clicks are
 * forwarded through TabItemClickAction, and UpdateSelectedTab moves the radio check from outside.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Gartatec.Fep.Views
{
    public class CutSheetLayout : FrameLayout
    {
        private View _dragUpImageView;
        private View _tabLayout;
        private View _cutSheetContainer;
        private ImageView _menuImageView;
        private RadioGroup _radioGroup;

        /// <summary>
        /// Height of the content container: parent height minus the handle and tab row heights, set
        /// in OnLayout.
        /// </summary>
        private int _cutSheetContainerHeight;
        private float _lastY;
        /// <summary>
        /// Pixels of the sheet shown above the parent's bottom edge; OnLayout uses it to restore
        /// the dragged position after a layout pass.
        /// </summary>
        private int _visibleHeight;

        public CutView CutView { get; private set; }

        /// <summary>
        /// Needs the view to be attached, since it casts Parent to View.
        /// </summary>
        private int ParentHeight => ((View)Parent).Height;

        public int ContainerId => Resource.Id.cutSheetContainer;

        public Action<CutSheetLayout, int> TabItemClickAction { get; set; }

        public ImageView MenuImageView => _menuImageView;

        public CutSheetLayout(Context context) : this(context, null)
        {
        }

        public CutSheetLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public CutSheetLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        /// <summary>
        /// The shorter constructors chain here, so Initialize runs once per instance.
        /// </summary>
        public CutSheetLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        private void Initialize()
        {
            View view = LayoutInflater.From(Context).Inflate(Resource.Layout.v_cut_sheet_layout, this, true);
            _menuImageView = view.FindViewById<ImageView>(Resource.Id.menuButton);
            _tabLayout = view.FindViewById(Resource.Id.cutSheetTabLayout);
            _cutSheetContainer = view.FindViewById(Resource.Id.cutSheetContainer);
            _dragUpImageView = view.FindViewById(Resource.Id.dragUpImageView);
            _dragUpImageView.Touch += TouchDragUpImageView;
            _radioGroup = view.FindViewById<RadioGroup>(Resource.Id.cutSheetRadioGroup);
            _radioGroup.CheckedChange += (s, e) => System.Console.WriteLine($"CheckedId: {e.CheckedId}");

            int count = _radioGroup.ChildCount;
            for (int i = 0; i < count; ++i)
            {
                // A C# for loop shares one loop variable across iterations, so each click handler
                // needs its own copy or every handler would report the final count.
                int index = i;
                _radioGroup.GetChildAt(i).Click += (s, e) =>
                {
                    TabItemClickAction?.Invoke(this, index);
                };
            }
        }

        public void UpdateSelectedTab(int index)
        {
            // Index 0 checks the left button; any other index checks the right one.
            int checkedId = index == 0 ? Resource.Id.cutSheetLeftRadioButton : Resource.Id.cutSheetRightRadioButton;
            _radioGroup.Check(checkedId);
        }

        private void TouchDragUpImageView(object sender, View.TouchEventArgs e)
        {
            MotionEvent motionEvent = e.Event;
            switch (motionEvent.Action)
            {
                case MotionEventActions.Down:
                    // Reapplies the negative bottom margin and the container height only when they
                    // differ, so the sheet can extend below the parent before a drag starts.
                    if (_cutSheetContainer.LayoutParameters.Height != _cutSheetContainerHeight)
                    {
                        ((MarginLayoutParams)LayoutParameters).BottomMargin = -_cutSheetContainerHeight;
                        _cutSheetContainer.LayoutParameters.Height = _cutSheetContainerHeight;
                        _cutSheetContainer.RequestLayout();
                    }
                    _lastY = motionEvent.RawY;
                    break;
                case MotionEventActions.Move:
                    float rawY = motionEvent.RawY;
                    int dy = (int)(rawY - _lastY);
                    // Keeps the sheet's top from going above the parent's top; for example, Top 30
                    // and a drag of -50 gives dy = -30.
                    if (Top + dy < 0)
                    {
                        dy = -Top;
                    }
                    // Stops a downward move once Top reaches _cutSheetContainerHeight, leaving the
                    // handle and tab row visible: with parent 1000, handle 40 and tabs 60, Top
                    // stops at 900.
                    if (dy > _cutSheetContainerHeight - Top)
                    {
                        dy = _cutSheetContainerHeight - Top;
                    }
                    _lastY = rawY;
                    // Stored so the next OnLayout puts the sheet back here instead of where the
                    // layout pass placed it.
                    _visibleHeight = ParentHeight - (Top + dy);
                    this.OffsetTopAndBottom(dy);
                    break;
                case MotionEventActions.Up:
                    break;
            }
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);

            if (changed)
            {
                int parentHeight = ParentHeight;
                int dragUpImageViewHeight = _dragUpImageView.Height;
                int tabLayoutHeight = _tabLayout.Height;
                int newCutSheetHeight = parentHeight - (dragUpImageViewHeight + tabLayoutHeight);
                if (newCutSheetHeight != _cutSheetContainerHeight)
                {
                    _cutSheetContainerHeight = newCutSheetHeight;
                    // On first sizing only, the sheet starts collapsed with just the handle and
                    // tabs showing.
                    if (_visibleHeight == 0)
                    {
                        _visibleHeight = dragUpImageViewHeight + tabLayoutHeight;
                    }
                }
                if (_visibleHeight > parentHeight)
                {
                    _visibleHeight = parentHeight;
                }
                // This is the distance to move so the top lands at parentHeight - _visibleHeight;
                // for example, parent 1000, Top 0 and visible 100 give an offset of 900.
                int realAddHeight = parentHeight - Top - _visibleHeight;
                // A nonzero move repositions the sheet, so the margin and container height are
                // reapplied before offsetting.
                if (realAddHeight != 0)
                {
                    ((MarginLayoutParams)LayoutParameters).BottomMargin = -_cutSheetContainerHeight;
                    _cutSheetContainer.LayoutParameters.Height = _cutSheetContainerHeight;
                    _cutSheetContainer.RequestLayout();
                }
                this.OffsetTopAndBottom(realAddHeight);
            }
        }
    }
}
