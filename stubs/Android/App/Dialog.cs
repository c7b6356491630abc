// Stand-in for the Android host: Dialog, a window over the current activity. Show puts it in the shown
// windows (the host's `screen` lists them, `tap` reaches their views first), Dismiss and Cancel take it out.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private bool created;
        private IDialogInterfaceOnDismissListener dismissListener;
        private IDialogInterfaceOnCancelListener cancelListener;
        private IDialogInterfaceOnShowListener showListener;
        private string title;

        public Dialog(Context context) : this(context, 0) { }

        public Dialog(Context context, int themeResId)
        {
            Context = context;
            OwnerActivity = context as Activity ?? ActivityThread.Current;
            Window = new Window(context, true);
        }

        protected Dialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : this(context, 0)
        {
            IsCancelable = cancelable;
            this.cancelListener = cancelListener;
        }

        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) { }

        public Context Context { get; }

        public Activity OwnerActivity { get; set; }

        public Window Window { get; }

        public bool IsShowing { get; private set; }

        public bool IsCancelable { get; private set; } = true;

        public bool CanceledOnTouchOutside { get; private set; } = true;

        public string Title => title;

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public event EventHandler ShowEvent;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnStart() { }

        protected virtual void OnStop() { }

        public virtual void OnAttachedToWindow() { }

        public virtual void OnDetachedFromWindow() { }

        internal void EnsureCreated()
        {
            if (created) return;
            created = true;
            OnCreate(null);
        }

        public virtual void Show()
        {
            // A shown dialog that was hidden (its activity stopped) comes back.
            if (IsShowing) { Window.DecorView.Visibility = ViewStates.Visible; return; }
            EnsureCreated();
            IsShowing = true;
            ActivityThread.Windows.Add(this);
            OnStart();
            Window.SetShown(true);
            OnAttachedToWindow();
            ShowEvent?.Invoke(this, EventArgs.Empty);
            showListener?.OnShow(this);
        }

        public virtual void Hide() => Window.DecorView.Visibility = ViewStates.Gone;

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            ActivityThread.Windows.Remove(this);
            Window.SetShown(false);
            OnDetachedFromWindow();
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
            dismissListener?.OnDismiss(this);
        }

        /// <summary>
        /// The cancel event and listener run on every call, even when the dialog is not showing.
        /// Android sends the cancel message only once per show.
        /// </summary>
        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            cancelListener?.OnCancel(this);
            Dismiss();
        }

        public void SetCancelable(bool flag) => IsCancelable = flag;

        public void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;

        public virtual void SetTitle(string value) => title = value;

        public virtual void SetTitle(int titleId) => SetTitle(Context.GetString(titleId));

        /// <summary>
        /// This always returns true and ignores the feature. Android asks the window, which throws
        /// if content was already added.
        /// </summary>
        public bool RequestWindowFeature(int featureId) => true;

        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => dismissListener = listener;

        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => cancelListener = listener;

        public class DialogKeyEventArgs : EventArgs
        {
            public DialogKeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }

            public bool Handled { get; set; }

            public Keycode KeyCode { get; }

            public KeyEvent Event { get; }
        }
    }
}

namespace Android.Content
{
    public interface IDialogInterface
    {
        void Cancel();

        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public interface IDialogInterfaceOnDismissListener
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnCancelListener
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnShowListener
    {
        void OnShow(IDialogInterface dialog);
    }

    public enum DialogButtonType
    {
        Neutral = -3,
        Negative = -2,
        Positive = -1,
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }

        public DialogClickEventArgs(DialogButtonType which) { Which = (int)which; }

        public int Which { get; }
    }

    public class DialogMultiChoiceClickEventArgs : EventArgs
    {
        public DialogMultiChoiceClickEventArgs(int which, bool isChecked) { Which = which; IsChecked = isChecked; }

        public int Which { get; }

        public bool IsChecked { get; }
    }
}
