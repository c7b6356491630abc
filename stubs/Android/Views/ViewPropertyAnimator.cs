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

        private ViewPropertyAnimator Step(Action<View> step) { steps.Add(step); return this; }
        public ViewPropertyAnimator Rotation(float value) => Step(v => v.Rotation = value);

        public ViewPropertyAnimator SetDuration(long duration) { Duration = duration; return this; }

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
    }
}
