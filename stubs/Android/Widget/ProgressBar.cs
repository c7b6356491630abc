// Stand-in for the Android host: ProgressBar, SeekBar and RatingBar keep their range and progress; a
// SeekBar fires its events when the progress is set (the host's `type ID N` moves it).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ProgressBar : View
    {
        private int progress;

        public ProgressBar(Context context) : base(context) { }

        public ProgressBar(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            if (!(attrs is XmlAttributeSet a)) return;
            if (int.TryParse(a["max"], out var max)) Max = max;
            if (int.TryParse(a["min"], out var min)) Min = min;
            // The initial progress is stored unclamped here, while Android clamps it to min and
            // max.
            if (int.TryParse(a["progress"], out var p)) progress = p;
            if (a["indeterminate"] == "true") Indeterminate = true;
        }

        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Setting Max or Min here leaves a progress outside the new range as it is, while Android
        /// clamps it.
        /// </summary>
        public int Max { get; set; } = 100;

        public int Min { get; set; }

        public bool Indeterminate { get; set; }

        public virtual int Progress
        {
            get => progress;
            set => SetProgress(value, false);
        }

        /// <summary>
        /// The animate flag is ignored and Indeterminate is not checked, while Android animates on
        /// request and ignores progress changes while indeterminate.
        /// </summary>
        public void SetProgress(int value, bool animate)
        {
            value = Math.Max(Min, Math.Min(Max, value));
            if (value == progress) return;
            progress = value;
            OnProgressSet(value);
            Invalidate();
        }

        internal virtual void OnProgressSet(int value) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(ResolveSize(Math.Max(96, SuggestedMinimumWidth), widthMeasureSpec), ResolveSize(Math.Max(48, SuggestedMinimumHeight), heightMeasureSpec));
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { }

        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected AbsSeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class SeekBar : AbsSeekBar
    {
        /// <summary>
        /// Nothing in this stub assigns this listener, so only the events fire; Android sets it
        /// through setOnSeekBarChangeListener.
        /// </summary>
        private IOnSeekBarChangeListener listener;

        public SeekBar(Context context) : base(context) { }

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public SeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;

        public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;

        private bool fromUser;

        internal override void OnProgressSet(int value)
        {
            listener?.OnProgressChanged(this, value, fromUser);
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, fromUser));
        }

        /// <summary>Moves the thumb as the user would: start tracking, progress, stop tracking.</summary>
        public void Drag(int value)
        {
            listener?.OnStartTrackingTouch(this);
            StartTrackingTouch?.Invoke(this, new StartTrackingTouchEventArgs(this));
            fromUser = true;
            try { Progress = value; } finally { fromUser = false; }
            listener?.OnStopTrackingTouch(this);
            StopTrackingTouch?.Invoke(this, new StopTrackingTouchEventArgs(this));
        }

        public interface IOnSeekBarChangeListener
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
            void OnStartTrackingTouch(SeekBar seekBar);
            void OnStopTrackingTouch(SeekBar seekBar);
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }

        public class StartTrackingTouchEventArgs : EventArgs
        {
            public StartTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; }
            public SeekBar SeekBar { get; }
        }

        public class StopTrackingTouchEventArgs : EventArgs
        {
            public StopTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; }
            public SeekBar SeekBar { get; }
        }
    }

    public class RatingBar : AbsSeekBar
    {
        public RatingBar(Context context) : base(context) { }

        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
