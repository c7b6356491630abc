/*
 * Detail items that show the title on one line and the value as a multi-line text block below it,
 * using the detail_item_long_edit_text layout. Tapping the title opens a modal dialog with a
 * five-line EditText. OK validates the text and stores it with SetUIValue; a failed check keeps
 * the dialog open and shows a toast. RefreshItem hides the text block and separator when the
 * description is empty, and hides the title when Title is empty.
 */
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Gartatec.Droid.App;
using Gartatec.Droid.Utils;
using System;

namespace Gartatec.Droid.DetailItems
{
    /// <summary>
    /// 第二行EditText.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    public class LongEditTextItem<TDataContextType> : LongEditTextItem<TDataContextType, string>
    {
        /// <inheritdoc />
       public LongEditTextItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            Converter = new ValueConverter<string>();
        }
    }
    
    /// <summary>
    /// 第二行EditText.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    /// <typeparam name="TValueType">详情项Value真实类型(Model).</typeparam>
    public class LongEditTextItem<TDataContextType, TValueType> : DetailItem<TDataContextType, TValueType, string>
    {
        /// <summary>
        /// Hint.
        /// </summary>
        public string Hint { get; set; }

        /// <summary>
        /// 输入最大长度限制.
        /// </summary>
        public int MaxLength { get; set; }

        // 最大输入行数
        private const int MaxLineCount = 5;

        /// <inheritdoc />
        public LongEditTextItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
        }

        /// <inheritdoc />
        public override View CreateView()
        {
            // The view holder is stored in view.Tag so that RefreshItem can reach the child views
            // without looking them up again.
            View view = InflateView(Resource.Layout.detail_item_long_edit_text);
            DetailItemViewHolder viewHolder = new DetailItemViewHolder(view);

            // Only the title text view opens the editor; taps on the value text do nothing here.
            viewHolder.TitleTextView.Click += (s, e) =>
            {
                ShowLongEditDialog();
            };
            view.Tag = viewHolder;

            return view;
        }

        /// <inheritdoc />
        public override void RefreshItem()
        {
            base.RefreshItem();

            DetailItemViewHolder viewHolder = View.Tag as DetailItemViewHolder;
            // Returns without updating when the view was not created by CreateView and so carries
            // no holder.
            if (null == viewHolder)
            {
                return;
            }

            viewHolder.TitleTextView.Text = Title;
            viewHolder.TitleTextView.Paint.FakeBoldText = BoldTitle;

            string text = GetDescription();
            // One visibility value controls both the text and the separator. For example, a
            // description of "" gives Gone and "abc" gives Visible.
            ViewStates viewStates = string.IsNullOrEmpty(text) ? ViewStates.Gone : ViewStates.Visible;
            viewHolder.LongEditTextView.Text = text;
            viewHolder.LongEditTextView.Hint = Hint;
            viewHolder.LongEditTextView.Visibility = viewStates;
            viewHolder.SeparatorView.Visibility = viewStates;
            viewHolder.TitleTextView.Visibility = string.IsNullOrEmpty(Title) ? ViewStates.Gone : ViewStates.Visible;
        }

        private void ShowLongEditDialog()
        {
            EditText editText = new EditText(Context)
            {
                Text = GetDescription(),
                Hint = Hint,
                InputType = InputTypes.ClassText | InputTypes.TextFlagMultiLine,
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, DeviceUtil.Dip2Px(Context, 150)),
                Gravity = GravityFlags.Top | GravityFlags.Start,
            };
            editText.SetLines(MaxLineCount);

            // Unlike EditTextItem, MaxLength defaults to 0 here, so input is unlimited unless a
            // caller sets it.
            if (MaxLength > 0)
            {
                // 输入字符长度
                editText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(MaxLength) });
            }

            // 全选文本
            editText.SelectAll();

            // EditText左右边距
            LinearLayout parent = new LinearLayout(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };
            parent.SetPadding(20, 0, 20, 0);
            parent.AddView(editText);

            AlertDialog.Builder builder = new AlertDialog.Builder(Context);
            // The dialog is not cancelable: back presses and outside taps are ignored, so only its
            // buttons close it.
            builder.SetCancelable(false);
            builder.SetTitle(Title)
                .SetView(parent)
                .SetPositiveButton(Resource.String.ok, (EventHandler<DialogClickEventArgs>)null)
                .SetNegativeButton(Resource.String.cancel, (s, e) => { });
            AlertDialog dialog = builder.Create();
            // The positive button is fetched after Show, and its Click subscription replaces the
            // dialog's handler, so the dialog closes only when validation passes. The negative
            // button keeps its empty listener and therefore dismisses the dialog by default.
            dialog.Show();

            // Button 确定
            dialog.GetButton(-1).Click += (s, e) =>
            {
                // 点击确定
                string textValue = editText.Text;
                // A rejected value shows Validate's message and leaves both the dialog and the
                // stored value unchanged.
                if (!Validate(textValue, out string message))
                {
                    NotificationHelper.ShowToast(message);
                    return;
                }

                SetUIValue(textValue);
                dialog.Dismiss();
            };
        }

        /// <summary>
        /// ViewHolder.
        /// </summary>
        private class DetailItemViewHolder : Java.Lang.Object
        {
            /// <summary>
            /// The holder derives from Java.Lang.Object so it can be stored in View.Tag.
            /// </summary>
            public View ItemView { get; }

            public TextView TitleTextView { get; }

            public TextView LongEditTextView { get; }

            public View SeparatorView { get; }

            public DetailItemViewHolder(View itemView)
            {
                ItemView = itemView;
                TitleTextView = itemView.FindViewById<TextView>(Resource.Id.title);
                LongEditTextView = itemView.FindViewById<TextView>(Resource.Id.long_text);
                SeparatorView = itemView.FindViewById(Resource.Id.separator_view);
            }
        }
    }
}
