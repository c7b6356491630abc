/*
 * A popup menu that lays out text items in one LinearLayout, with dividers between them and a size
 * that wraps its content. Each constructor stores the context and builds that layout through
 * Initialize, and Orientation and AddMenuItem both work on it. Tapping an item runs its optional
 * action and then closes the popup.
 */
#nullable enable

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Gartatec.Droid.Lifecycle;
using Gartatec.ValvoLio;
using System;

namespace Gartatec.Fep
{
    public class MenuPopupWindow : PopupWindow
    {
        private readonly Context _context;
        private LinearLayout? _linearLayout;

        /// <summary>
        /// Orientation is forwarded to the inner LinearLayout, so it switches the menu between a
        /// row and a column of items.
        /// </summary>
        public Orientation Orientation
        {
            get => _linearLayout.Orientation;
            set
            {
                _linearLayout.Orientation = value;
            }
        }

        private MenuPopupWindow() { }
        public MenuPopupWindow(Context context) : base(context)
        {
            _context = context;
            Initialize();
        }
        public MenuPopupWindow(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
            Initialize();
        }

        public MenuPopupWindow(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            _context = context;
            Initialize();
        }

        private void Initialize()
        {
            _linearLayout = new LinearLayout(_context);
            _linearLayout.SetDividerDrawable(_context.GetDrawable(Resource.Drawable.divider));
            // ShowDividers.Middle draws the divider only between items, never before the first or
            // after the last.
            _linearLayout.ShowDividers = ShowDividers.Middle;
            ContentView = _linearLayout;
            var linearLayoutLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            _linearLayout.LayoutParameters = linearLayoutLayoutParams;
            // The popup takes its size from the WrapContent layout params, so it sizes itself to
            // the menu items instead of filling the screen.
            Width = linearLayoutLayoutParams.Width;
            Height = linearLayoutLayoutParams.Height;
            SetBackgroundDrawable(ContextCompat.GetDrawable(_context, Resource.Drawable.spinwindow_background));
            Focusable = true;
            AnimationStyle = Resource.Style.PopupWindowAlphaAnima;
        }

        public void AddMenuItem(string text, Action? action)
        {
            var textView = new TextView(_context) { Text = text };
            textView.SetTextColor(Color.White);
            textView.Gravity = GravityFlags.Center;
            var paddingDimenSize = _context.Resources.GetDimensionPixelOffset(Resource.Dimension.dp_10);
            textView.SetPadding(paddingDimenSize, paddingDimenSize, paddingDimenSize, paddingDimenSize);
            _linearLayout.AddView(textView);

            textView.Click += delegate {
                if (action != null)
                    action();
                // The action runs before Dismiss, and the popup closes even when no action was
                // given.
                Dismiss();
            };
        }
    }
}
