/*
 * Label-style items whose value is edited in a modal AlertDialog containing a single EditText. The
 * dialog is prefilled with the current description and limited by MaxLength and InputType. Its OK
 * button validates the text before storing it with SetUIValue; a failed check shows a toast and
 * leaves the dialog open. The one-parameter variant fixes the value type to string with a plain
 * ValueConverter.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using Gartatec.Droid.App;
using Gartatec.Droid.Utils;
using System;

namespace Gartatec.Droid.DetailItems
{
    /// <summary>
    /// 首行EditText.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    /// <typeparam name="TValueType">详情项Value真实类型(Model).</typeparam>
    public class EditTextItem<TDataContextType, TValueType> : LabelItem<TDataContextType, TValueType>
    {
        /// <summary>
        /// 文本的最大长度，默认为50
        /// </summary>
        public int MaxLength { get; set; } = 50;

        /// <summary>
        /// 输入类型，默认Text，可改为Number
        /// </summary>
        public InputTypes InputType { get; set; } = InputTypes.ClassText;

        /// <inheritdoc />
        public EditTextItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            ShowArrow = true;
            Clickable = true;
        }

        /// <inheritdoc />
        public override void OnItemClicked(View? view)
        {
            base.OnItemClicked(view);

            // If Clickable is set to false after construction, no dialog opens and the item only
            // displays its value.
            if (Clickable)
            {
                ShowEditTextDialog();
            }
        }

        /// <summary>
        /// 显示一个EditText用于编辑.
        /// </summary>
        protected virtual void ShowEditTextDialog()
        {
            EditText editText = new EditText(Context)
            {
                Text = GetDescription(),
                Hint = Hint,
                InputType = InputType,
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };

            // A MaxLength of zero or less leaves input length unlimited.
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
            // Padding is given in raw pixels, not dp.
            parent.SetPadding(20, 0, 20, 0);
            parent.AddView(editText);

            AlertDialog.Builder builder = new AlertDialog.Builder(Context);
            // The dialog is not cancelable, so back presses and outside taps are ignored and only
            // the two buttons close it.
            builder.SetCancelable(false);
            builder.SetTitle(Title)
                .SetView(parent)
                .SetPositiveButton(Resource.String.ok, (EventHandler<DialogClickEventArgs>)null)
                .SetNegativeButton(Resource.String.cancel, (s, e) => { });
            AlertDialog dialog = builder.Create();
            // Buttons can be fetched only after Show. Subscribing Click on them replaces the
            // dialog's own handler, so neither button dismisses by itself and each handler below
            // calls Dismiss explicitly. GetButton(-1) returns the positive button and
            // GetButton(-2) the negative one.
            dialog.Show();

            // Button 确定
            dialog.GetButton(-1).Click += (s, e) =>
            {
                // 点击确定
                KeyboardHelper.HideSoftKeyboard(Context, s as View);

                string textValue = editText.Text;
                // When Validate rejects the text it supplies a message for the toast, and the
                // dialog stays open so the user can correct the input.
                if (!Validate(textValue, out string message))
                {
                    NotificationHelper.ShowToast(message);
                    return;
                }

                SetUIValue(textValue);
                dialog.Dismiss();
            };

            // Button 取消
            dialog.GetButton(-2).Click += (s, e) =>
            {
                dialog.Dismiss();
                KeyboardHelper.HideSoftKeyboard(Context, s as View);
            };
        }
    }

    /// <inheritdoc />
    /// <summary>
    /// 首行EditText.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    public class EditTextItem<TDataContextType> : EditTextItem<TDataContextType, string>
    {
        /// <inheritdoc />
        public EditTextItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            Converter = new ValueConverter<string>();
        }
    }
}
