// Stand-in for the Android host: the view animations of Android.Views.Animations. There is no frame
// clock: an animation started on a view reports start and end on the UI loop; repeating ones keep going
// until cleared, as on the phone, and report one repeat.
using System;
using Android.Content;

namespace Android.Views.Animations
{
    public enum Dimension
    {
        RelativeToSelf = 1,
    }

    public enum RepeatMode
    {
        Restart = 1,
    }

    public interface IInterpolator : Android.Animation.ITimeInterpolator { }

    public class LinearInterpolator : Java.Lang.Object, IInterpolator
    {
    }

    public class AccelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        public AccelerateInterpolator() { }
        public AccelerateInterpolator(float factor) { }
    }

    public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
    }

    public abstract class Animation : Java.Lang.Object
    {
        public const int Infinite = -1;

        private bool running;

        public long Duration { get; set; }

        public IInterpolator Interpolator { get; set; }

        public int RepeatCount { get; set; }

        public RepeatMode RepeatMode { get; set; } = RepeatMode.Restart;

        public bool HasStarted { get; private set; }

        public bool HasEnded { get; private set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public event EventHandler<AnimationRepeatEventArgs> AnimationRepeat;

        private IAnimationListener listener;

        public void Cancel()
        {
            if (!running) return;
            running = false;
            End();
        }

        /// <summary>Runs the animation on a view: start now, end on the UI loop (a repeating one when cleared).</summary>
        internal void Run(View view)
        {
            running = true;
            HasStarted = true;
            HasEnded = false;
            // Duration and Interpolator are never read: the end comes when the UI loop runs this
            // post, not after Duration milliseconds as on Android.
            Android.App.ActivityThread.Post(() =>
            {
                listener?.OnAnimationStart(this);
                AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
                // A finite RepeatCount of 3 gives one repeat report and then the end, unlike
                // Android, which reports each of the 3 repeats.
                if (RepeatCount != 0)
                {
                    listener?.OnAnimationRepeat(this);
                    AnimationRepeat?.Invoke(this, new AnimationRepeatEventArgs(this));
                    if (RepeatCount == Infinite) return;
                }
                if (running) { running = false; End(); }
            });
        }

        private void End()
        {
            HasEnded = true;
            listener?.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        public interface IAnimationListener
        {
            void OnAnimationStart(Animation animation);
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }

        public class AnimationRepeatEventArgs : EventArgs
        {
            public AnimationRepeatEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
    }

    public class RotateAnimation : Animation
    {
        public RotateAnimation(float fromDegrees, float toDegrees) { FromDegrees = fromDegrees; ToDegrees = toDegrees; }

        public RotateAnimation(float fromDegrees, float toDegrees, float pivotX, float pivotY) : this(fromDegrees, toDegrees) { }

        public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue)
            : this(fromDegrees, toDegrees) { }

        public float FromDegrees { get; }

        public float ToDegrees { get; }
    }

    public class TranslateAnimation : Animation
    {
        /// <summary>
        /// The deltas are ignored, so nothing moves, unlike Android, where the view is drawn
        /// shifted by them.
        /// </summary>
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }

        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue,
            Dimension fromYType, float fromYValue, Dimension toYType, float toYValue) { }
    }
}
