// Stand-in for the Android host: DialogFragment, a fragment shown in its own dialog. Show adds it to a
// fragment manager; its view (if any) becomes the dialog's content; the dialog shows while the fragment is
// started; dismissing the dialog (a button, Back) removes the fragment.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public partial class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public const int StyleNormal = 0;

        private bool cancelable = true;
        private bool dismissed = true;

        public DialogFragment() { }

        public DialogFragment(int contentLayoutId) : base(contentLayoutId) { }

        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Dialog Dialog { get; private set; }

        public bool ShowsDialog { get; set; } = true;

        public int Theme { get; private set; }

        public bool Cancelable
        {
            get => cancelable;
            set { cancelable = value; Dialog?.SetCancelable(value); }
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(RequireContext(), Theme);

        public virtual void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual void Dismiss() => DismissInternal(false);

        /// <summary>
        /// Does the same as Dismiss in this stub, since no commit here checks saved state. In
        /// Android, Dismiss throws once the host has saved its state, and this variant is the one
        /// that avoids that.
        /// </summary>
        public virtual void DismissAllowingStateLoss() => DismissInternal(false);

        private void DismissInternal(bool now)
        {
            if (dismissed) return;
            dismissed = true;
            if (Dialog != null && Dialog.IsShowing) Dialog.Dismiss();
            var manager = FragmentManager;
            if (manager == null) return;
            var t = manager.BeginTransaction().Remove(this);
            if (now) t.CommitNow(); else t.Commit();
        }

        public virtual void OnCancel(IDialogInterface dialog) { }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!dismissed) DismissInternal(false);
        }

        public override LayoutInflater OnGetLayoutInflater(Bundle savedInstanceState)
        {
            if (!ShowsDialog) return base.OnGetLayoutInflater(savedInstanceState);
            if (Dialog == null)
            {
                Dialog = OnCreateDialog(savedInstanceState);
                SetupDialog(Dialog, StyleNormal);
            }
            return LayoutInflater.From(Dialog.Context ?? RequireContext());
        }

        public virtual void SetupDialog(Dialog dialog, int style) { }

        internal override void PerformCreateView(Bundle state)
        {
            base.PerformCreateView(state);
            if (!ShowsDialog || Dialog == null) return;
            if (View != null)
            {
                if (View.Parent is ViewGroup p) p.RemoveView(View);
                Dialog.SetContentView(View);
            }
            Dialog.OwnerActivity = Activity;
            Dialog.SetCancelable(cancelable);
            Dialog.SetOnCancelListener(this);
            Dialog.SetOnDismissListener(this);
        }

        /// <summary>Shows the dialog, so a subclass's OnStart finds its buttons after calling this one.</summary>
        public override void OnStart()
        {
            base.OnStart();
            if (ShowsDialog && Dialog != null && !dismissed)
            {
                Dialog.Show();
            }
        }

        internal override void PerformStop()
        {
            base.PerformStop();
            Dialog?.Hide();
        }

        internal override void PerformDestroyView()
        {
            if (Dialog != null)
            {
                dismissed = true;
                Dialog.SetOnDismissListener(null);
                Dialog.SetOnCancelListener(null);
                if (Dialog.IsShowing) Dialog.Dismiss();
                Dialog = null;
            }
            base.PerformDestroyView();
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public AppCompatDialogFragment() { }

        protected AppCompatDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override Dialog OnCreateDialog(Bundle savedInstanceState) => new AppCompatDialog(RequireContext(), Theme);
    }

    public class AppCompatDialog : Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }

        public AppCompatDialog(Context context, int theme) : base(context, theme) { }
    }
}
