/*
 * Base for one row in a detail form. The row builds its Android view lazily, holds validators,
 * tracks its position in the form and forwards activity and permission results. A host supplies
 * the Context and fragment manager. The host's layout calls BindItem with a position, which sets
 * the request code and refreshes the view. RefreshItem reapplies visibility and enabled state, and
 * items listed in AffectedItems can be refreshed together after a change.
 */
using System;
using System.Collections.Generic;
using Android.Animation;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Gartatec.Droid.Validators;
using Java.Interop;
using AndroidX.Lifecycle;

namespace Gartatec.Droid.DetailItems
{
    public abstract class BaseDetailItem : IValidatable
    {
        private View _view;

        public abstract View CreateView();

        #region IValidator

        public IReadOnlyList<Validator> Validators => _validators;
        private readonly List<Validator> _validators = new List<Validator>();

        /// <summary>
        /// A validator can belong to only one item at a time. A non-null TargetItem marks
        /// ownership, so adding the validator to a second item throws until RemoveValidator clears
        /// it.
        /// </summary>
        public void AddValidator(Validator validator)
        {
            if (validator.TargetItem != null)
                throw new Exception("Validator has been added to other item");
            validator.TargetItem = this;
            _validators.Add(validator);
        }
        public void RemoveValidator(Validator validator)
        {
            if (_validators.Remove(validator))
            {
                validator.TargetItem = null;
            }
        }

        /// <summary>
        /// Validators run in list order, and the first failing one's Message is returned. A hidden
        /// item passes every check because Visible is tested inside the loop.
        /// </summary>
        public virtual bool Validate(object value, out string message)
        {
            message = string.Empty;

            if (Validators.Count == 0)
                return true;
            foreach (var validator in Validators)
            {
                if (Visible && !validator.Validate(value))
                {
                    message = validator.Message;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This default has no value to check and always passes; DetailItem overrides it to
        /// validate its current converted value.
        /// </summary>
        public virtual bool Validate(out string message)
        {
            message = string.Empty;
            return true;
        }

        #endregion

        public string Title { get; set; }
        public Color TitleColor { get; set; }
        public bool BoldTitle { get; set; }
        public string Description { get; set; }
        public Color DescriptionColor { get; set; }
        protected IBaseDetailItemHost ItemHost { get; private set; }
        protected Context Context => ItemHost.Context;
        public Func<bool> IsEnableFunc { get; set; }

        private bool _visible = true;

        /// <summary>
        /// Setting the same value does nothing. A real change calls RefreshItem, which also creates
        /// the view if it does not exist yet.
        /// </summary>
        public virtual bool Visible
        {
            get => _visible;
            set
            {
                if (_visible == value)
                    return;
                _visible = value;
                RefreshItem();
            }
        }

        /// <summary>
        /// The view is created on first access, and the click handler is attached only at that
        /// moment, so it is attached once.
        /// </summary>
        public View View
        {
            get
            {
                if (_view == null)
                {
                    _view = CreateView();
                    SetViewClickListener(_view);
                }
                return _view;
            }
        }

        public List<BaseDetailItem> AffectedItems { get; set; }
        public int Position { get; private set; }

        /// <summary>
        /// Offsets the position so each bound item gets its own code; position 3, for example,
        /// gives 10003. The layout matches returned results to items by this code.
        /// </summary>
        private int RequestCode => Position + 10000;

        public Action<BaseDetailItem, int, int, Intent> OnActivityResultAction { private get; set; }
        public Action<int, string[], Permission[]> OnRequestPermissionsResultAction { private get; set; }

        /// <summary>
        /// Both the host and its Context must be non-null. Context is read through the host on
        /// every use.
        /// </summary>
        public BaseDetailItem(IBaseDetailItemHost host)
        {
            if (host == null || host.Context == null)
            {
                throw new ArgumentException("Illegal IBaseDetailItemHost");
            }
            ItemHost = host;
            AffectedItems = new List<BaseDetailItem>();
        }

        protected virtual void SetViewClickListener(View view)
        {
            view.Click += delegate (object sender, EventArgs e)
            {
                OnItemClicked(sender as View);
            };
        }

        protected View InflateView(int resId)
        {
            return LayoutInflater.From(Context).Inflate(resId, null, false);
        }

        /// <summary>
        /// The layout calls this whenever it renumbers positions, and a new position also changes
        /// the request code.
        /// </summary>
        public void BindItem(int position)
        {
            Position = position;
            RefreshItem();
        }

        public virtual void OnItemClicked(View view)
        {

        }

        protected void ShowDialogFragment(DialogFragment dialog, string tag)
        {
            dialog.Show(ItemHost.FragmentManager, tag);
        }

        public void StartActivityForResult(Intent intent)
        {
            ItemHost?.StartActivityForResult(intent, RequestCode);
        }

        public void RequestPermissions(string[] permissions)
        {
            ItemHost?.RequestPermissions(permissions, RequestCode);
        }

        public bool MatchRequestCode(int code)
        {
            return RequestCode == code;
        }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            OnActivityResultAction?.Invoke(this, requestCode, resultCode, data);
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            OnRequestPermissionsResultAction?.Invoke(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Hidden items use Gone, so they take no space. IsEnableFunc is evaluated on every
        /// refresh, and an item without one is enabled. Disabled items are drawn at half opacity.
        /// </summary>
        public virtual void RefreshItem()
        {
            View.Visibility = _visible ? ViewStates.Visible : ViewStates.Gone;
            bool isEnable = IsEnableFunc == null ? true : IsEnableFunc.Invoke();
            View.Enabled = isEnable;
            View.Alpha = isEnable ? 1 : 0.5f;
        }

        /// <summary>
        /// Called after a value change so that dependent items re-read their visibility and enabled
        /// state.
        /// </summary>
        protected void RefreshAffectedItems()
        {
            if (AffectedItems == null || AffectedItems.Count == 0)
                return;
            foreach (var item in AffectedItems)
                item.RefreshItem();
        }
    }
}
