// Stand-in for the Android host: the property animators of Android.Animation. There is no frame clock:
// a started animator sets its property to the end value and reports start and end on the UI loop.
using System;
using System.Collections.Generic;

namespace Android.Animation
{
    public interface ITimeInterpolator
    {
    }

    public enum ValueAnimatorRepeatMode
    {
        Restart = 1,
    }

    public abstract class Animator : Java.Lang.Object
    {
        private readonly List<IAnimatorListener> listeners = new List<IAnimatorListener>();

        public bool IsRunning { get; protected set; }

        public bool IsStarted { get; protected set; }

        public event EventHandler AnimationStart;

        public event EventHandler AnimationEnd;

        public event EventHandler AnimationCancel;

        public virtual Animator SetDuration(long duration) => this;

        public virtual void SetInterpolator(ITimeInterpolator value) { }

        /// <summary>
        /// There are no frames here. Start does one posted step that applies only the final value
        /// once. Real Android animators interpolate over the duration and interpolator and call
        /// update listeners on every frame. With RepeatCount set to Infinite, this stub never
        /// reports the end.
        /// </summary>
        public virtual void Start()
        {
            IsStarted = IsRunning = true;
            Android.App.ActivityThread.Post(() =>
            {
                if (!IsRunning) return;
                foreach (var l in listeners.ToArray()) l.OnAnimationStart(this);
                AnimationStart?.Invoke(this, EventArgs.Empty);
                Finish();
                if (RepeatsForever) return;
                IsStarted = IsRunning = false;
                foreach (var l in listeners.ToArray()) l.OnAnimationEnd(this);
                AnimationEnd?.Invoke(this, EventArgs.Empty);
            });
        }

        public virtual void Cancel()
        {
            if (!IsRunning) return;
            IsStarted = IsRunning = false;
            foreach (var l in listeners.ToArray()) l.OnAnimationCancel(this);
            AnimationCancel?.Invoke(this, EventArgs.Empty);
            foreach (var l in listeners.ToArray()) l.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Sets the end values.</summary>
        protected virtual void Finish() { }

        protected virtual bool RepeatsForever => false;

        public interface IAnimatorListener
        {
            void OnAnimationStart(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationCancel(Animator animation);
        }
    }

    public class ValueAnimator : Animator
    {
        public const int Infinite = -1;

        protected float[] values = new float[0];

        public int RepeatCount { get; set; }

        public ValueAnimatorRepeatMode RepeatMode { get; set; } = ValueAnimatorRepeatMode.Restart;

        public long Duration { get; private set; } = 300;

        public Java.Lang.Object AnimatedValue { get; private set; }

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        private readonly List<IAnimatorUpdateListener> updateListeners = new List<IAnimatorUpdateListener>();

        public override Animator SetDuration(long duration) { Duration = duration; return this; }

        protected override bool RepeatsForever => RepeatCount == Infinite;

        protected override void Finish()
        {
            if (values.Length == 0) return;
            AnimatedValue = new Java.Lang.Float(values[values.Length - 1]);
            Apply(values[values.Length - 1]);
            foreach (var l in updateListeners.ToArray()) l.OnAnimationUpdate(this);
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
        }

        protected virtual void Apply(float value) { }

        public interface IAnimatorUpdateListener
        {
            void OnAnimationUpdate(ValueAnimator animation);
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
            public ValueAnimator Animation { get; }
        }
    }

    public sealed class ObjectAnimator : ValueAnimator
    {
        private Java.Lang.Object target;
        private Android.Util.Property property;
        private string propertyName;

        public static ObjectAnimator OfFloat(Java.Lang.Object target, Android.Util.Property property, params float[] values) =>
            new ObjectAnimator { target = target, property = property, values = values };

        /// <summary>
        /// Only the View property names listed below take effect, and any other name or target is
        /// ignored. Real ObjectAnimator sets any property through its setter.
        /// </summary>
        protected override void Apply(float value)
        {
            string name = property?.Name ?? propertyName;
            if (target is Android.Views.View v)
            {
                switch (name)
                {
                    case "alpha": v.Alpha = value; break;
                    case "rotation": v.Rotation = value; break;
                    case "scaleX": v.ScaleX = value; break;
                    case "scaleY": v.ScaleY = value; break;
                    case "translationX": v.TranslationX = value; break;
                    case "translationY": v.TranslationY = value; break;
                    case "x": v.SetX(value); break;
                    case "y": v.SetY(value); break;
                }
                v.Invalidate();
            }
        }
    }

    public sealed class AnimatorSet : Animator
    {
        private readonly List<Animator> items = new List<Animator>();

        public override void Start()
        {
            foreach (var a in items) a.Start();
            base.Start();
        }
    }

    public class LayoutTransition : Java.Lang.Object
    {
    }
}

namespace Android.Util
{
    public abstract class Property : Java.Lang.Object
    {
        protected Property(Java.Lang.Class type, string name) { Name = name; }

        public string Name { get; }
    }
}
