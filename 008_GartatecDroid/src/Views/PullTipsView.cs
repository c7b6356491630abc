/*
 * A full-size overlay prompting the user to pull down: an icon over a text label, animated up and
 * down, on a colored background. A downward drag of more than 300 px from where the touch went
 * down stops the animation and calls PullDownAction once per touch.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using Gartatec.Droid.Utils;
using System;
namespace Gartatec.Droid.Views
{
    public class PullTipsView : RelativeLayout
    {
        /// <summary>
        /// Callback run when the pull threshold is crossed; may be left null.
        /// </summary>
        public Action PullDownAction;
        /// <summary>
        /// Touch positions in view pixels; -1 before any touch.
        /// </summary>
        private float _startY = -1, _endY = -1;

        private ObjectAnimator _animator;
        public PullTipsView(Context context) : base(context)
        {
            Initialize();
        }

        public PullTipsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public PullTipsView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
            LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            SetGravity(GravityFlags.Center);

            var textContainer = new LinearLayout(Context)
            {
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent),
                Orientation = Orientation.Vertical
            };
            textContainer.SetGravity(GravityFlags.Center);

            // The icon size is 120 px, not dp, so it looks smaller on denser screens.
            var pullView = new ImageView(Context)
            {
                LayoutParameters = new ViewGroup.LayoutParams(120, 120)
            };
            pullView.SetBackgroundResource(Resource.Drawable.ic_pull_white_24dp);
            textContainer.AddView(pullView);

            var tipsView = new TextView(Context)
            {
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent),
                Text = Context.GetString(Resource.String.pull_to_sync),
                TextSize = 16
            };
            tipsView.SetTextColor(Color.White);
            textContainer.AddView(tipsView);

            AddView(textContainer);

            Background = new ColorDrawable(new Color(ContextCompat.GetColor(Context, Resource.Color.colorPullTipsBackground)));

            // Moves the text block's Y from 500 to 700 px over 2 s, then jumps back to 500,
            // repeating until cancelled.
            _animator = ObjectAnimator.OfFloat(textContainer, View.Y, 500, 700);
            _animator.SetInterpolator(new AccelerateDecelerateInterpolator());
            _animator.RepeatCount = -1;
            _animator.RepeatMode = ValueAnimatorRepeatMode.Restart;
            _animator.SetDuration(2000);
            _animator.Start();
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    // Down stores where the drag starts; a new Down re-arms the pull after a
                    // previous trigger.
                    _startY = e.GetY();
                    break;
                case MotionEventActions.Move:
                    _endY = e.GetY();
                    // Move events keep firing past the 300 px threshold, so the start point is cleared
                    // once PullDownAction has run, until the next Down event.
                    if (_endY - _startY > 300)
                    {
                        // For example, Down at y = 100 and a Move at y = 450 give 350, which
                        // triggers.
                        _animator.Cancel();
                        // float.MaxValue makes every later difference negative, so the action
                        // fires only once.
                        _startY = float.MaxValue;
                        PullDownAction?.Invoke();
                    }
                    break;
            }
            // Returning true claims the gesture, which is needed for Move events to arrive at all,
            // and keeps views below from receiving touches.
            return true;
        }
    }
}
