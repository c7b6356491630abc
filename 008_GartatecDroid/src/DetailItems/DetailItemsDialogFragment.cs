/*
 * Base dialog fragment that shows a subclass-built DetailItemsLayout between Done and Cancel
 * buttons and reports which one was pressed through the FragmentManager result API. A caller first
 * runs SetActions, which stores a fresh random request key in Arguments and listens for that key
 * on the given manager. Each button posts a bundle under that key to ParentFragmentManager, and
 * the listener then runs the ok or cancel action. Activity results and permission results are
 * forwarded to the layout.
 */
using System;
using Android.OS;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.AppCompat.App;
using AndroidX.Lifecycle;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Dialogs;

namespace Gartatec.Droid.DetailItems
{
	public abstract class DetailItemsDialogFragment<TDataContextType> : DialogFragment, IActivityResultLauncherRegister
	{
		/// <summary>
		/// Also decides Cancelable in OnCreate, so a subclass must set it before OnCreate runs.
		/// </summary>
		protected bool ShowCancelButton = true;
		protected const string REQUEST_KEY = "request_key";
		const string RESULT_KEY = "result_key";

		public TDataContextType DataContext { get; protected set; }

		protected virtual string Title => string.Empty;
		protected abstract DetailItemsLayout<TDataContextType> CreateEditLayout(TDataContextType dataContext);

		protected DetailItemsLayout<TDataContextType> EditLayout { get; private set; }
		protected View DoneButton { get; private set; }
		protected View CancelButton { get; private set; }

		protected void SetActions(FragmentActivity activity, Action<DetailItemsDialogFragment<TDataContextType>> okAction, Action<DetailItemsDialogFragment<TDataContextType>> cancelAction = null)
		{
			SetActions(activity.SupportFragmentManager, activity, okAction, cancelAction);
		}

		protected void SetActions(Fragment fragment, Action<DetailItemsDialogFragment<TDataContextType>> okAction, Action<DetailItemsDialogFragment<TDataContextType>> cancelAction = null)
		{
			SetActions(fragment.ChildFragmentManager, fragment, okAction, cancelAction);
		}

		/// <summary>
		/// The result reaches this listener only when the dialog is shown through this same
		/// manager, because SetResult posts to ParentFragmentManager; the listener is tied to the
		/// owner's lifecycle.
		/// </summary>
		protected void SetActions(FragmentManager fm, ILifecycleOwner owner, Action<DetailItemsDialogFragment<TDataContextType>> okAction, Action<DetailItemsDialogFragment<TDataContextType>> cancelAction = null)
		{
			string requestKey = Java.Util.UUID.RandomUUID().ToString();

			if (Arguments == null)
				Arguments = new Bundle();
			Arguments.PutString(REQUEST_KEY, requestKey);

			fm.SetFragmentResultListener(requestKey, owner,
				new FragmentResultListener((k, b) => HandleDialogResult(b, okAction, cancelAction)));
		}

		void HandleDialogResult(Bundle b, Action<DetailItemsDialogFragment<TDataContextType>> okAction, Action<DetailItemsDialogFragment<TDataContextType>> cancelAction)
		{
			// A missing bundle or a false flag counts as cancel. A null action dismisses the
			// dialog; when an action is given, that action must dismiss the dialog itself if it
			// should close.
			if (b?.GetBoolean(RESULT_KEY, false) == true)
			{
				if (okAction == null)
					Dismiss();
				else
					okAction(this);
			}
			else
			{
				if (cancelAction == null)
					Dismiss();
				else
					cancelAction(this);
			}
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			this.LogScreenViewEvent();

			// With no Cancel button, the back key and taps outside the dialog cannot dismiss it
			// either.
			Cancelable = ShowCancelButton;
		}

		public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			EditLayout = CreateEditLayout(DataContext);
			EditLayout.LifecycleOwner = this;
			EditLayout.FragmentManager = ChildFragmentManager;
			EditLayout.StartActivityForResultAction = (i, c) => StartActivityForResult(i, c);
			EditLayout.RequestPermissionsAction = (s, i) => RequestPermissions(s, i);
			EditLayout.RegisterForActivityResult(this);
			EditLayout.InitItems();

			var contentView = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.dialog_detail_items, null, false);
			contentView.FindViewById<FrameLayout>(Resource.Id.edit_layout_container).AddView(EditLayout);

			DoneButton = contentView.FindViewById(Resource.Id.positive_button);
			CancelButton = contentView.FindViewById(Resource.Id.negative_button);
			CancelButton.Visibility = ShowCancelButton ? ViewStates.Visible : ViewStates.Gone;
			DoneButton.Click += (s, e) => {
				this.LogClickEvent("done_button");
				DoneButtonClicked(s, e);
			};
			CancelButton.Click += (s, e) => {
				this.LogClickEvent("cancel_button");
				CancelButtonClicked(s, e);
			};

			var builder = new AlertDialog.Builder(Context).SetView(contentView);
			// An empty Title, the default, leaves the dialog without a title.
			if (!string.IsNullOrEmpty(Title))
				builder.SetTitle(Title);
			return builder.Create();
		}

		protected virtual void DoneButtonClicked(object sender, EventArgs e)
		{
			SetResult(true);
		}

		protected virtual void CancelButtonClicked(object sender, EventArgs e)
		{
			SetResult(false);
		}

		public override void OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data)
		{
			EditLayout?.OnActivityResult(requestCode, resultCode, data);
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
		{
			EditLayout?.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}

		void SetResult(bool isOk)
		{
			// Reads the key that SetActions stored, so SetActions must have been called before
			// either button is pressed.
			var requestKey = Arguments.GetString(REQUEST_KEY);
			var resultBundle = new Bundle();
			resultBundle.PutBoolean(RESULT_KEY, isOk);
			ParentFragmentManager.SetFragmentResult(requestKey, resultBundle);
		}
	}	
}
