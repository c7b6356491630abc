/*
 * A popup holding an on-screen key pad and a text field, with the popup acting as the key pad's
 * action listener. OnKey edits the field at the cursor: Enter raises Applied and then clears the
 * text, Del removes the character before the cursor, and Escape clears. Any other key code is
 * inserted as the character with that numeric value. Showing the popup as a drop-down first clears
 * any text left from an earlier use.
 */
using System;
using Android.InputMethodServices;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Views;
using Android.Widget;
using Gartatec.ValvoLio;
using Gartatec.ValvoLio.Setting;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.Views
{
	public class KeyboardPopupWindow : PopupWindow, KeyboardView.IOnKeyboardActionListener
	{
		private KeyboardView _keyboardView;
		private Keyboard _keyboard;

		public event EventHandler<EventArgs> Applied;

		public EditText EditText { get; private set; }

		public KeyboardPopupWindow(Context context) : base(context)
		{
			SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
			View view = LayoutInflater.From(context).Inflate(Resource.Layout.layout_custom_keyboard, null);
			this.ContentView = view;
			// 300 dp on tablets and 240 dp otherwise, converted to pixels; the height follows the
			// content.
			this.Width = Setting.IsPad()
				? DeviceUtil.Dip2Px(context, 300)
				: DeviceUtil.Dip2Px(context, 240);
			this.Height = ViewGroup.LayoutParams.WrapContent;
			_keyboardView = view.FindViewById<KeyboardView>(Resource.Id.keyboard_view);
			EditText = view.FindViewById<EditText>(Resource.Id.et_keyboard_values);
			_keyboard = new Keyboard(context, Resource.Xml.keyboard_codes);
			_keyboardView.Keyboard = _keyboard;
			_keyboardView.Enabled = true;
			_keyboardView.PreviewEnabled = false;
			_keyboardView.OnKeyboardActionListener = this;
		}

		public void OnKey(Android.Views.Keycode primaryCode, Keycode[] keyCodes)
		{
			IEditable editable = EditText.EditableText;
			int start = EditText.SelectionStart;
			if (primaryCode == Keycode.Enter)
			{
				// Subscribers have to read EditText during this call, because the text is cleared
				// right after it returns.
				Applied?.Invoke(this, EventArgs.Empty);
				editable.Clear();
			}
			else if (primaryCode == Keycode.Del)
			{
				if (editable != null && editable.Length() > 0)
				{
					// At cursor 0 nothing is deleted. Example: with text 12.5 and the cursor at 3,
					// Delete(2, 3) removes '.' and leaves 125.
					if (start > 0)
					{
						editable.Delete(start - 1, start);
					}
				}
			}
			else if (primaryCode == Keycode.Escape)
			{
				editable.Clear();
			}
			else
			{
				// The key code is cast directly to a char, so the key layout's codes must be
				// character values; for example, 49 inserts '1'.
				editable.Insert(start, ((char)primaryCode).ToString());
			}
		}

		public override void ShowAsDropDown(View anchor, int xoff, int yoff)
		{
			if (EditText != null)
			{
				EditText.Text = string.Empty;
			}
			base.ShowAsDropDown(anchor, xoff, yoff);
		}

		public void OnPress(Keycode primaryCode)
		{
		}

		public void OnRelease(Keycode primaryCode)
		{
		}

		public void OnText(Java.Lang.ICharSequence text)
		{
		}

		public void SwipeDown()
		{
		}

		public void SwipeLeft()
		{
		}

		public void SwipeRight()
		{
		}

		public void SwipeUp()
		{
		}
	}
}
