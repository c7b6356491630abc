// Stand-in for the Android host: the checkable buttons (CheckBox, Switch, RadioButton, ToggleButton,
// CheckedTextView) keep their checked state and fire CheckedChange when it changes; a click toggles them.
// RadioGroup keeps one of its radio buttons checked. The host's `check ID on|off` sets them.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class CompoundButton : Button, ICheckable
    {
        private bool isChecked;
        /// <summary>
        /// No method in this stub assigns this listener, so it stays null; in Android it is set
        /// through SetOnCheckedChangeListener.
        /// </summary>
        private IOnCheckedChangeListener listener;
        private bool broadcasting;

        protected CompoundButton(Context context) : base(context) { }

        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is XmlAttributeSet a && a["checked"] == "true") isChecked = true;
        }

        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        internal Action<CompoundButton, bool> GroupListener;

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                RefreshDrawableState();
                if (broadcasting) return;
                broadcasting = true;
                try
                {
                    listener?.OnCheckedChanged(this, value);
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                    GroupListener?.Invoke(this, value);
                }
                finally { broadcasting = false; }
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            Toggle();
            // This stub always returns true, while Android returns whether a click listener
            // actually ran.
            return base.PerformClick() || true;
        }

        public interface IOnCheckedChangeListener
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }

        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void Toggle()
        {
            if (!Checked) Checked = true;
        }
    }

    public class CheckedTextView : TextView, ICheckable
    {
        private bool isChecked;

        public CheckedTextView(Context context) : base(context) { }

        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is XmlAttributeSet a && a["checked"] == "true") isChecked = true;
        }

        public bool Checked { get => isChecked; set { isChecked = value; RefreshDrawableState(); } }
    }

    public class RadioGroup : LinearLayout
    {
        /// <summary>
        /// Nothing in this stub assigns this listener; Android sets it through
        /// SetOnCheckedChangeListener.
        /// </summary>
        private IOnCheckedChangeListener listener;
        private int checkedId = View.NoId;

        public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // When attrs is not an XmlAttributeSet, the group keeps LinearLayout's horizontal
            // default, whereas Android's RadioGroup starts vertical.
            if (!(attrs is XmlAttributeSet a)) return;
            if (a["orientation"] != "horizontal") Orientation = Orientation.Vertical;
            int id = Android.Content.Res.ResourceTable.IdOfReference(a["checkedButton"]);
            if (id != 0) checkedId = id;
        }

        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public int CheckedRadioButtonId => checkedId;

        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            // Android only tracks radio buttons added as direct children, but this stub also picks
            // up buttons nested inside other view groups that are not RadioGroups.
            foreach (var rb in Buttons(child))
            {
                if (rb.Id == View.NoId) rb.Id = GenerateViewId();
                if (rb.Checked) SetChecked(rb.Id);
                else if (rb.Id == checkedId) rb.Checked = true;
                rb.GroupListener = (b, on) => { if (on) SetChecked(b.Id); };
            }
        }

        private static System.Collections.Generic.IEnumerable<RadioButton> Buttons(View v)
        {
            if (v is RadioButton rb) { yield return rb; yield break; }
            if (v is ViewGroup g && !(v is RadioGroup))
                for (int i = 0; i < g.ChildCount; i++)
                    foreach (var b in Buttons(g.GetChildAt(i))) yield return b;
        }

        public void Check(int id)
        {
            if (id != View.NoId && id == checkedId) return;
            if (id == View.NoId) { ClearCheck(); return; }
            (FindViewById(id) as RadioButton).Checked = true;
            SetChecked(id);
        }

        public void ClearCheck()
        {
            foreach (var rb in AllButtons()) rb.Checked = false;
            SetChecked(View.NoId);
        }

        private System.Collections.Generic.IEnumerable<RadioButton> AllButtons()
        {
            for (int i = 0; i < ChildCount; i++)
                foreach (var b in Buttons(GetChildAt(i))) yield return b;
        }

        private void SetChecked(int id)
        {
            foreach (var rb in AllButtons())
                if (rb.Id != id && rb.Checked) rb.Checked = false;
            if (checkedId == id) return;
            checkedId = id;
            listener?.OnCheckedChanged(this, id);
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public interface IOnCheckedChangeListener
        {
            void OnCheckedChanged(RadioGroup group, int checkedId);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }

            public int CheckedId { get; }
        }
    }
}
