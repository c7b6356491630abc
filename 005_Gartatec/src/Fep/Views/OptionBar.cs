/*
 * Builds a horizontal bar of icon-and-text buttons backed by OptionBarItem objects. Callers create
 * items, plain or ToggleOptionBarItem, and pass them to OptionBar.SetItems; the adapter renders
 * each item as a TextView whose Tag holds its position. Clicks and long clicks on a button are
 * routed back through that Tag to the item's Click or LongClick, which raise the item's events.
 * Any PropertyChanged from an item makes OptionBar rebind only that item's position, so changing
 * Enabled, IsSelected, Title or ImageResource updates its button.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Utils;
using Color = Android.Graphics.Color;

namespace Gartatec.Fep.Views
{
    /// <summary>
    /// Observable model for one button; Title and ImageResource are Android resource ids, and each
    /// setter notifies only on a real change.
    /// </summary>
    public class OptionBarItem : INotifyPropertyChanged
    {
        #region Events
        public event EventHandler<EventArgs> Clicked;
        public event EventHandler<EventArgs> LongClicked;
        /// <summary>
        /// Carries the new IsSelected value.
        /// </summary>
        public event EventHandler<bool> IsSelectedChanged;
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region Properties

        private bool _enabled = true;
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (value != _enabled)
                {
                    _enabled = value;
                    RaisePropertyChanged(nameof(Enabled));
                }
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    // IsSelectedChanged fires before PropertyChanged, so its handlers run before
                    // OptionBar rebinds the button.
                    OnIsSelectedChanged(_isSelected);
                    RaisePropertyChanged(nameof(IsSelected));
                }
            }
        }

        private void OnIsSelectedChanged(bool isSelected)
        {
            IsSelectedChanged?.Invoke(this, isSelected);
        }

        private int _title;
        public int Title
        {
            get { return _title; }
            set
            {
                if (value != _title)
                {
                    _title = value;
                    RaisePropertyChanged(nameof(Title));
                }
            }
        }

        private int _imageResource;
        public int ImageResource
        {
            get { return _imageResource; }
            set
            {
                if (value != _imageResource)
                {
                    _imageResource = value;
                    // Notifies with the name "Image"; OptionBar's handler ignores the name and
                    // rebinds the item anyway.
                    RaisePropertyChanged("Image");
                }
            }
        }
        #endregion

        #region Create, Destroy
        public OptionBarItem()
        {
        }
        #endregion
        #region Methods
        /// <summary>
        /// The base version only raises Clicked and does not check Enabled; ToggleOptionBarItem
        /// adds that check.
        /// </summary>
        internal virtual void Click()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handlers receive the button View as sender, not the item.
        /// </summary>
        internal virtual void LongClick(View button)
        {
            LongClicked?.Invoke(button, EventArgs.Empty);
        }

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }

    /// <summary>
    /// Item that flips IsSelected on every enabled click.
    /// </summary>
    public class ToggleOptionBarItem : OptionBarItem
    {
        #region Properties
        public ToggleOptionBarItem[] ConflictItems { get; set; }
        #endregion
        #region Methods
        internal override void Click()
        {
            // A disabled toggle ignores the click completely: selection stays and Clicked is not
            // raised.
            if (!Enabled) return;
            // The flip comes before base.Click, so Clicked handlers already see the new state,
            // e.g. false becomes true, then Clicked fires.
            IsSelected = !IsSelected;
            base.Click();
        }
        #endregion
    }

    public class OptionBar : RecyclerView
    {
        #region Layout_members
        public class OptionBarAdapter : Adapter
        {
            public OptionBarItem[] OptionBarItems { get; set; }
            /// <summary>
            /// OptionBarItems must be set through SetItems before the RecyclerView asks for the
            /// count.
            /// </summary>
            public override int ItemCount => OptionBarItems.Length;

            public override void OnBindViewHolder(ViewHolder holder, int position)
            {
                var optionButton = (holder as DiagramViewHolder).Button;
                var item = OptionBarItems[position];
                // Disabled items are dimmed: text and icon alpha 60 of 255, roughly 24 % opacity.
                optionButton.SetTextColor(item.Enabled ? Color.White : new Color(255, 255, 255, 60));
                var drawable = optionButton.Context.GetDrawable(item.ImageResource);
                drawable.Alpha = item.Enabled ? 255 : 60;
                // Puts the icon in the top slot, above the text, at its intrinsic size.
                optionButton.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, drawable, null, null);
                optionButton.SetText(item.Title);
                optionButton.Enabled = item.Enabled;
                optionButton.Selected = item.IsSelected;
                // Selection is shown by a dark gray background; unselected buttons get a
                // transparent one.
                var backgroundId = optionButton.Selected ? Android.Resource.Color.DarkerGray : Android.Resource.Color.Transparent;
                optionButton.SetBackgroundResource(backgroundId);
                // Rewritten on every bind because recycled views move between positions; the click
                // handlers read it to find the item.
                optionButton.Tag = position;
            }

            private void ButtonClick(object sender, EventArgs e)
            {
                // Tag holds the boxed int stored in OnBindViewHolder.
                var position = (int)((View)sender).Tag;
                OptionBarItems[position].Click();
            }

            private void ButtonLongClick(object sender, EventArgs e)
            {
                var v = sender as View;
                var position = (int)v.Tag;
                OptionBarItems[position].LongClick(v);
            }

            public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // Converts dp to px: 3 dp vertical padding, also used as the icon-to-text gap, 5
                // dp horizontal padding and a 50 dp minimum width.
                var vertPadding = DeviceUtil.Dip2Px(parent.Context, 3);
                var horzPadding = DeviceUtil.Dip2Px(parent.Context, 5);
                var minWidth = DeviceUtil.Dip2Px(parent.Context, 50f);
                var textView = new TextView(parent.Context);
                textView.SetTextColor(Color.White);
                textView.SetTextSize(ComplexUnitType.Sp, 10);
                textView.SetPadding(horzPadding, vertPadding, horzPadding, vertPadding);
                textView.CompoundDrawablePadding = vertPadding;
                textView.Gravity = GravityFlags.Center;
                textView.SetMinWidth(minWidth);
                // Handlers are attached once per created view, not per bind, so they do not stack
                // when a holder is reused.
                textView.Click += ButtonClick;
                textView.LongClick += ButtonLongClick;
                var viewHolder = new DiagramViewHolder(textView);
                return viewHolder;
            }
        }
        #region ViewHolder

        public class DiagramViewHolder : ViewHolder
        {
            public TextView Button { get; set; }

            public DiagramViewHolder(TextView itemView) : base(itemView)
            {
                Button = itemView;
            }
        }
        #endregion
        #endregion


        #region Create, Destroy
        private OptionBarItem[] _optionBarItems;
        private OptionBarAdapter _optionBarAdapter;

        public OptionBar(Context context) : base(context)
        {
            Initialize(context);
        }

        public OptionBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public OptionBar(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Initialize(context);
        }


        /// <summary>
        /// Horizontal list; the adapter starts with no items until SetItems is called.
        /// </summary>
        private void Initialize(Context context)
        {
            var layoutManager = new LinearLayoutManager(context) { Orientation = LinearLayoutManager.Horizontal };
            SetLayoutManager(layoutManager);
            _optionBarAdapter = new OptionBarAdapter();
            SetAdapter(_optionBarAdapter);
        }
        #endregion
        #region Methods

        public void SetItems(OptionBarItem[] optionItems)
        {
            // Detaches from the previous items first, so they stop triggering rebinds of this bar.
            UnregisterItemsEvent();
            // A null array throws; an empty array is accepted and shows no buttons.
            _optionBarItems = optionItems ?? throw new ArgumentNullException();
            _optionBarAdapter.OptionBarItems = optionItems;
            RegisterItemsEvent();
            // Full refresh because both the count and the contents may change.
            _optionBarAdapter.NotifyDataSetChanged();
        }

        private void RegisterItemsEvent()
        {
            foreach (var item in _optionBarItems)
            {
                item.PropertyChanged += ItemPropertyChanged;
            }
        }

        private void UnregisterItemsEvent()
        {
            // The field is null before the first SetItems call.
            if (_optionBarItems == null) return;
            foreach (var item in _optionBarItems)
            {
                item.PropertyChanged -= ItemPropertyChanged;
            }
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = sender as OptionBarItem;
            // Finds the item's position by reference and rebinds just that one button.
            var index = Array.IndexOf(_optionBarItems, item);
            _optionBarAdapter.NotifyItemChanged(index);
        }
        #endregion
    }



}
