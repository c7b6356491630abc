/*
 * Builds small AlertDialogs and toasts from code: text-entry dialogs, a single-choice picker and
 * an indeterminate progress dialog. The entry dialogs wrap an EditText in a padded LinearLayout
 * and return the typed text through an okAction callback. Toasts use the application context, so
 * they need no Activity.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Gartatec.Droid.Utils;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Debug = System.Diagnostics.Debug;

namespace Gartatec.Droid.App
{
	public static class NotificationHelper
	{

		/// <summary>
		/// Shows a non-cancelable text prompt with the keyboard forced open. The OK handler is
		/// attached after Show, in place of the builder's null listener, so empty or whitespace
		/// text can be rejected with a toast while the dialog stays open. Only accepted text hides
		/// the keyboard, reaches okAction and dismisses the dialog. Cancel runs cancelAction, if
		/// one is given.
		/// </summary>
		public static void ShowEditTextDialog(this Context context, string title, Action<string> okAction, string defaultEditText = "", Action cancelAction = null, bool contentCanBeEmpty = false,
		                                      string hint = "", InputTypes inputType = InputTypes.ClassText, Android.Text.IInputFilter[] inputFilters = null)
		{
			AlertDialog dialog = null;
			var builder = new AlertDialog.Builder(context).SetCancelable(false);
			var etContainer = new EditText(context)
			{
				Text = defaultEditText,
				Hint = hint,
				InputType = inputType,
				LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
			};
			if (inputFilters != null)
			{
				etContainer.SetFilters(inputFilters);
			}
			var llContainer = new LinearLayout(context)
			{
				LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
			};
			llContainer.SetPadding(20, 0, 20, 0);
			llContainer.AddView(etContainer);
			builder.SetTitle(title).SetView(llContainer).SetPositiveButton(Resource.String.ok, (EventHandler<DialogClickEventArgs>)null).SetNegativeButton(Resource.String.cancel, (s, e) => cancelAction?.Invoke());
			dialog = builder.Create();
			// Clearing AltFocusableIm lets the EditText inside the dialog receive the soft
			// keyboard.
			dialog.Window.ClearFlags(WindowManagerFlags.AltFocusableIm);
			dialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
			dialog.Show();
			// Selecting after Show highlights the default text, so typing replaces it.
			etContainer.SelectAll();
			// GetButton only returns the button once the dialog has been shown, hence this order.
			dialog.GetButton((int)DialogButtonType.Positive).Click += (s, e) =>
			{
				if (string.IsNullOrWhiteSpace(etContainer.Text) && !contentCanBeEmpty)
				{
					ShowToast(Resource.String.content_can_not_be_empty);
					return;
				}
				KeyboardHelper.HideSoftKeyboard(context, etContainer);
				okAction?.Invoke(etContainer.Text);
				dialog.Dismiss();
			};
		}

		/// <summary>
		/// Keeps the last tapped row in a captured local and passes it to okAction only on OK;
		/// Cancel or dismissal drops the choice. For example, with checkedItem 2, tapping row 0 and
		/// then OK calls okAction(0).
		/// </summary>
		public static void ShowSingleChoiceItemsDialog(this Context context, string title, string[] items, int checkedItem, Action<int> okAction, bool cancelable = true)
		{
			var selectedIndex = checkedItem;
			new AlertDialog.Builder(context).SetTitle(title).SetSingleChoiceItems(items, checkedItem, (s, e) => { selectedIndex = e.Which; })
			                                .SetNegativeButton(Resource.String.cancel, (s, e) => { })
			                                .SetPositiveButton(Resource.String.ok, (s, e) => { okAction?.Invoke(selectedIndex); })
			                                .SetCancelable(cancelable).Show();
		}
		
		/// <summary>
		/// Returns a dialog with a spinner but does not show it, and the dialog is non-cancelable.
		/// A Cancel button is added only when cancelAction is given, so without one the caller must
		/// dismiss the dialog itself.
		/// </summary>
		public static AlertDialog CreateProgressDialog(this Context context, int title, Action cancelAction = null)
		{
			ProgressBar pb = new ProgressBar(context);
			pb.SetPadding(0, 30, 0, 30);
			var builder = new AlertDialog.Builder(context);
			builder.SetTitle(title)
			       .SetView(pb)
			       .SetCancelable(false);

			if (cancelAction != null)
			{
				builder.SetNegativeButton(context.GetString(Resource.String.cancel), (b, c) =>
				{
					cancelAction.Invoke();
				});
			}

			return builder.Create();
		}

		public static void ShowToast(string text)
		{
			Toast.MakeText(Application.Context, text, ToastLength.Short).Show();
		}

		public static void ShowToast(int resId)
		{
			Toast.MakeText(Application.Context, resId, ToastLength.Short).Show();
		}

		/// <summary>
		/// Resolves the string resource and delegates to the string overload.
		/// </summary>
		public static void ShowEditDialog(Context context, int title, string value, InputTypes inputType, Action<string> okAction)
		{
			ShowEditDialog(context, context.GetString(title), value, inputType, okAction);
		}

		/// <summary>
		/// Unlike ShowEditTextDialog, this accepts any text, including empty, and does not call
		/// KeyboardHelper. OK is still attached after Show, so the handler dismisses the dialog
		/// explicitly.
		/// </summary>
		public static void ShowEditDialog(Context context, string title, string value, InputTypes inputType, Action<string> okAction)
		{
			var et = new EditText(context) { Text = value, InputType = inputType, LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) };
			et.SelectAll();
			var ll = new LinearLayout(context)
			{
				LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
			};
			ll.SetPadding(20, 0, 20, 0);
			ll.AddView(et);
			AlertDialog dialog = null;
			var builder = new AlertDialog.Builder(context);
			builder.SetCancelable(false);
			builder.SetTitle(title).SetView(ll).SetPositiveButton(Resource.String.ok, (EventHandler<DialogClickEventArgs>)null).SetNegativeButton(Resource.String.cancel, (s, e) => { });
			dialog = builder.Create();
			dialog.Show();
			dialog.GetButton((int)DialogButtonType.Positive).Click += (s, e) =>
			{
				okAction?.Invoke(et.Text);
				dialog.Dismiss();
			};
		}

		/// <summary>
		/// Five-line multiline entry. The builder's own OK handler passes the text, and the button
		/// closes the dialog as standard AlertDialog buttons do.
		/// </summary>
		public static void ShowLongEditDialog(Context Context, string title, string value, Action<string> okAction)
		{
			var et = new EditText(Context) { Text = value, InputType = InputTypes.ClassText | InputTypes.TextFlagMultiLine, LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) };
			et.SetLines(5);
			et.SelectAll();
			var ll = new LinearLayout(Context)
			{
				LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
			};
			ll.SetPadding(20, 0, 20, 0);
			ll.AddView(et);
			var builder = new AlertDialog.Builder(Context);
			builder.SetCancelable(false);
			builder.SetTitle(title).SetView(ll).SetPositiveButton(Resource.String.ok, (s, e) =>
			{
				okAction?.Invoke(et.Text);
			}).SetNegativeButton(Resource.String.cancel, (s, e) => { });
			builder.Create().Show();
		}
	}
}
