// Stand-in for the Android host: ViewPropertyAnimator. There is no frame clock: an animation sets its end
// values when it starts and runs its end action on the UI loop.
using System;
using System.Collections.Generic;

namespace Android.Views
{
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View view;
        private readonly List<Action<View>> steps = new List<Action<View>>();
        private Action startAction, endAction;
        private Android.Animation.Animator.IAnimatorListener listener;

        internal ViewPropertyAnimator(View view) { this.view = view; }

        public long Duration { get; private set; } = 300;

        public long StartDelay { get; private set; }

        private ViewPropertyAnimator Step(Action<View> step) { steps.Add(step); return this; }

        public ViewPropertyAnimator Alpha(float value) => Step(v => v.Alpha = value);
        public ViewPropertyAnimator AlphaBy(float value) => Step(v => v.Alpha += value);
        public ViewPropertyAnimator Rotation(float value) => Step(v => v.Rotation = value);
        public ViewPropertyAnimator RotationBy(float value) => Step(v => v.Rotation += value);
        public ViewPropertyAnimator ScaleX(float value) => Step(v => v.ScaleX = value);
        public ViewPropertyAnimator ScaleY(float value) => Step(v => v.ScaleY = value);
        public ViewPropertyAnimator TranslationX(float value) => Step(v => v.TranslationX = value);
        public ViewPropertyAnimator TranslationY(float value) => Step(v => v.TranslationY = value);
        public ViewPropertyAnimator TranslationXBy(float value) => Step(v => v.TranslationX += value);
        public ViewPropertyAnimator TranslationYBy(float value) => Step(v => v.TranslationY += value);
        public ViewPropertyAnimator X(float value) => Step(v => v.SetX(value));
        public ViewPropertyAnimator Y(float value) => Step(v => v.SetY(value));

        public ViewPropertyAnimator SetDuration(long duration) { Duration = duration; return this; }
        public ViewPropertyAnimator SetStartDelay(long delay) { StartDelay = delay; return this; }
        public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator interpolator) => this;
        public ViewPropertyAnimator SetListener(Android.Animation.Animator.IAnimatorListener l) { listener = l; return this; }
        public ViewPropertyAnimator WithStartAction(Action action) { startAction = action; return this; }
        public ViewPropertyAnimator WithEndAction(Action action) { endAction = action; return this; }
        public ViewPropertyAnimator WithLayer() => this;

        public void Start()
        {
            if (steps.Count == 0 && startAction == null && endAction == null && listener == null) return;
            var todo = steps.ToArray();
            steps.Clear();
            Android.App.ActivityThread.Post(() =>
            {
                startAction?.Invoke();
                listener?.OnAnimationStart(null);
                foreach (var s in todo) s(view);
                view.Invalidate();
                listener?.OnAnimationEnd(null);
                endAction?.Invoke();
            });
        }

        public void Cancel() => steps.Clear();
    }
}
