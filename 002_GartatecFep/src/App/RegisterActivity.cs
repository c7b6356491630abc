/*
 * Collects the sign-up form, validates each field live as it is typed and again, in a fixed order,
 * when the confirm menu item is tapped, then registers the account off the UI thread. PreRegister
 * stops at the first failing check, shows a progress dialog and starts a worker thread running
 * Register. Register awaits DoRegister and hands its success flag and message back to the UI
 * thread through PostRegister. PostRegister dismisses the dialog and either finishes with
 * Result.Ok, carrying the email and password for GetEmailFromData and GetPasswordFromData, or
 * shows an error dialog. The "how did you find us" channel comes from a separate activity launched
 * through a result contract.
 */
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using Google.Android.Material.TextField;
using Gartatec.Utilities;
using Gartatec.Fep.Views;
using Gartatec.Fep.App.Phone;
using Gartatec.ValvoLio.Setting;
using Gartatec.Droid.App;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using System;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Gartatec.Droid.Dialogs;
using ActivityResultContracts = AndroidX.Activity.Result.Contract.ActivityResultContracts;
using System.Threading.Tasks;
using Gartatec.Fep.Licenses;
using System.IO;
using AndroidX.ViewPager2.Widget;

namespace Gartatec.Fep.App
{

	[Activity(
		Label = "@string/app_name",
		ConfigurationChanges =
		Android.Content.PM.ConfigChanges.Orientation |
		Android.Content.PM.ConfigChanges.ScreenSize
	)]
	public class RegisterActivity : AndroidX.AppCompat.App.AppCompatActivity
	{
		private TextInputLayout _firstNameTIL;
		private TextInputLayout _lastNameTIL;
		private TextInputLayout _emailTIL;
		private TextInputLayout _passwordTIL;
		private TextInputLayout _phoneTIL;
		private TextView _licensePrivacyText;
		private TextInputLayout _confirmTIL;
		private TextInputLayout _bussinessNameTIL;

		/// <summary>
		/// Created lazily by PreRegister and set to null after PostRegister dismisses it, so the
		/// next attempt builds a fresh dialog.
		/// </summary>
		private AlertDialog _dialog;
		/// <summary>
		/// Non-null while a registration is in flight; PreRegister starts no second thread while it
		/// is set, and PostRegister clears it.
		/// </summary>
		private Thread _thread;

		private TextView _how_to_find_usTV;
		private TextInputLayout _how_to_find_us_otherTIL;

		/// <summary>
		/// Registered in OnCreate because AndroidX requires result launchers to be registered
		/// before the activity is started.
		/// </summary>
		private AndroidX.Activity.Result.ActivityResultLauncher _selectFindUsLauncher;

		/// <summary>
		/// Becomes true only after a non-empty channel comes back; while false, DoRegister sends an
		/// empty string instead of whatever text the channel TextView holds.
		/// </summary>
		private bool _selectedChannel;

		private const string EMAIL_KEY = "email";
		private const string PASSWORD_KEY = "password";

		/// <summary>
		/// Returns null when data is null or the extra is absent; on success PostRegister puts both
		/// extras on the result intent.
		/// </summary>
		public static string GetEmailFromData(Intent data)
		{
			return data?.GetStringExtra(EMAIL_KEY);
		}

		public static string GetPasswordFromData(Intent data)
		{
			return data?.GetStringExtra(PASSWORD_KEY);
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SetContentView(Resource.Layout.activity_register);
			

			_firstNameTIL = FindViewById<TextInputLayout>(Resource.Id.firstnameTIL);
			_lastNameTIL = FindViewById<TextInputLayout>(Resource.Id.lastnameTIL);
			_emailTIL = FindViewById<TextInputLayout>(Resource.Id.emailTIL);
			_passwordTIL = FindViewById<TextInputLayout>(Resource.Id.passwordTIL);
			_phoneTIL = FindViewById<TextInputLayout>(Resource.Id.phoneTIL);

			_licensePrivacyText = FindViewById<TextView>(Resource.Id.licenseAgreementPrivacyText);
			_licensePrivacyText.SetText(CreateLicensePrivacySpan(), TextView.BufferType.Normal);
			// LinkMovementMethod is what lets taps on the clickable spans reach their actions.
			_licensePrivacyText.MovementMethod = LinkMovementMethod.Instance;

			_confirmTIL = FindViewById<TextInputLayout>(Resource.Id.confirmTIL);
			_bussinessNameTIL = FindViewById<TextInputLayout>(Resource.Id.bussinessNameTIL);
			_how_to_find_usTV = FindViewById<TextView>(Resource.Id.how_to_find_usTV);
			_how_to_find_us_otherTIL = FindViewById<TextInputLayout>(Resource.Id.how_to_find_us_otherTIL);

			// The whole background row, not just the TextView, opens the channel picker.
			var selectFindUsChannelText = FindViewById<RelativeLayout>(Resource.Id.how_to_find_usTV_background);
			selectFindUsChannelText.Click += (s, e) => SelectFindUsChannel();

			var number = FindViewById<EditText>(Resource.Id.phoneNumber);
			// Both fields that can end the form hide the soft keyboard when the IME reports Done.
			number.EditorAction += EditorAction;

			var isOtherChannel = FindViewById<EditText>(Resource.Id.how_to_find_us_otherET);
			isOtherChannel.EditorAction += EditorAction;

			// Live checks rewrite or clear each field's error on every keystroke; PreRegister
			// repeats them on submit.
			_firstNameTIL.EditText.TextChanged += (a, b) =>
				ValidateFields(_firstNameTIL, GetString(Resource.String.pleaseInputFirstName));

			_lastNameTIL.EditText.TextChanged += (a, b) =>
				ValidateFields(_lastNameTIL, GetString(Resource.String.please_input_lastname));

			_emailTIL.EditText.TextChanged += (a, b) =>
				ValidateFields(_emailTIL, GetString(Resource.String.pleaseInputEmail));

			_passwordTIL.EditText.TextChanged += (a, b) =>
				SetPasswordLengthError();

			// Editing the password does not re-run this check; only changes to the confirm field
			// do, and PreRegister checks both again.
			_confirmTIL.EditText.TextChanged += (a, b) =>
				SetConfirmPasswordError();

			_phoneTIL.EditText.TextChanged += (a, b) =>
				ValidateFields(_phoneTIL, GetString(Resource.String.pleaseInputPhone));
			
			_selectFindUsLauncher = RegisterForActivityResult(
				new SelectFindUsOtherContract(),
				new Gartatec.Droid.App.ActivityResultCallback((s) => FindChannelChanged((string)s)));
		}

		private void SelectFindUsChannel()
		{
			// The contract takes no input, so null is passed.
			_selectFindUsLauncher.Launch(null);
		}

		private void FindChannelChanged(string value)
		{
			// A null or empty result leaves the previous selection, text and visibility unchanged.
			if (string.IsNullOrEmpty(value))
				return;

			_selectedChannel = true;
			// The free-text field is shown only when the returned text equals the description of
			// FindUsChannel.Others.
			bool isOtherChannel =
				EnumHelper.GetDescription(FindUsChannel.Others) == value;
			_how_to_find_us_otherTIL.Visibility = isOtherChannel ? ViewStates.Visible : ViewStates.Gone;

			_how_to_find_usTV.Text = value;
			_how_to_find_usTV.SetTextColor(Color.Black);
		}

		public enum ClickableSpanType
		{
			Privacy,License
		}

		private SpannableString CreateLicensePrivacySpan()
		{
			var span = new SpannableString(GetString(Resource.String.registerLicensePrivacy));
			var licenseSpan = new RegisterClickableSpan(StartLicenseAgreementActivity);
			var privacySpan = new RegisterClickableSpan(StartPrivacyActivity);

			// The offsets are fixed character positions in the registerLicensePrivacy text, with
			// the end excluded, so 35 to 84 covers characters 35 through 83; they must match every
			// version of that string.
			span.SetSpan(licenseSpan, 35, 84, SpanTypes.InclusiveExclusive);
			span.SetSpan(privacySpan, 89, 103, SpanTypes.InclusiveExclusive);
			return span;
			
		}

		void EditorAction(object? sender, TextView.EditorActionEventArgs e)
		{
			if (e.ActionId == ImeAction.Done)
			{
				KeyboardHelper.HideSoftKeyboard(this);
			}
		}
		/// <summary>
		/// Returns true when it set an error, which is when the text is empty or whitespace only;
		/// all the checks here share this true-means-invalid convention, which PreRegister relies
		/// on.
		/// </summary>
		private bool ValidateFields(TextInputLayout layout, string error)
		{
			if (string.IsNullOrWhiteSpace(layout.EditText.Text))
			{
				layout.ErrorEnabled = true;
				layout.Error = error;
				return true;
			}

			layout.ErrorEnabled = false;
			return false;
		}

		private bool SetEmailFormatError(TextInputLayout layout, string error)
		{
			if (!RegexHelper.CheckEmailAddress(layout.EditText.Text))
			{
				layout.ErrorEnabled = true;
				layout.Error = error;
				return true;
			}

			layout.ErrorEnabled = false;
			return false;
		}

		/// <summary>
		/// For example "abc12" (length 5) sets the error and "abc123" clears it.
		/// </summary>
		private bool SetPasswordLengthError()
		{
			if (_passwordTIL.EditText.Text.Length < 6)
			{
				_passwordTIL.ErrorEnabled = true;
				_passwordTIL.Error = GetString(Resource.String.passwordAtLeastSixDigits);
				return true;
			}
			else
			{
				_passwordTIL.ErrorEnabled = false;
				return false;
			}
		}

		/// <summary>
		/// Exact, case-sensitive comparison; two empty fields pass here, but the length check runs
		/// first in PreRegister.
		/// </summary>
		private bool SetConfirmPasswordError()
		{
			if (_confirmTIL.EditText.Text!=_passwordTIL.EditText.Text)
			{
				_confirmTIL.ErrorEnabled = true;
				_confirmTIL.Error = GetString(Resource.String.confirmPasswordError);
				return true;
			}
			else
			{
				_confirmTIL.ErrorEnabled = false;
				return false;
			}
		}

		/// <summary>
		/// The checks run in form order and return at the first failure, so earlier fields are
		/// fixed first.
		/// </summary>
		private void PreRegister()
		{
			this.LogClickEvent("register_button");

			KeyboardHelper.HideSoftKeyboard(this);

			if (ValidateFields(_firstNameTIL, GetString(Resource.String.pleaseInputFirstName)))
				return;

			if (ValidateFields(_lastNameTIL, GetString(Resource.String.please_input_lastname)))
				return;

			if (ValidateFields(_emailTIL, GetString(Resource.String.pleaseInputEmail)))
				return;

			if (SetEmailFormatError(_emailTIL, GetString(Resource.String.registerEmailIsNotValid)))
				return;

			if (SetPasswordLengthError())
				return;

			if (SetConfirmPasswordError())
				return;

			if (ValidateFields(_phoneTIL, GetString(Resource.String.pleaseInputPhone)))
				return;

			if (_dialog == null)
				_dialog = NotificationHelper.CreateProgressDialog(this, Resource.String.contacting_server, null);
			_dialog.Show();

			// A repeated tap while a thread exists shows the dialog again but sends no second
			// request.
			if (_thread == null)
			{
				_thread = new Thread(Register);
				_thread.Start();
			}
		}

		private void ShowErrorDialog(string content)
		{
			MessageDialogFragment.Create(this,
				GetString(Resource.String.errorTitle),
				content,
				d => d.Dismiss()
			).Show(SupportFragmentManager, string.Empty);
		}

		/// <summary>
		/// Runs on the worker thread; the code after the await is not guaranteed to be on the UI
		/// thread, so PostRegister goes through RunOnUiThread.
		/// </summary>
		private async void Register()
		{
			var dialogData = await DoRegister();
			RunOnUiThread(() => PostRegister(dialogData));
		}

		/// <summary>
		/// Returns (true, empty string) when RegisterAsync completes and (false, exception message)
		/// when it throws; the values sent are read from the views at call time.
		/// </summary>
		private async Task<Tuple<bool, string>> DoRegister()
		{
			var status = false;
			var eMessage = string.Empty;
			try
			{
				await M2ClientHelper.RegisterAsync(
					_emailTIL.EditText.Text,
					_passwordTIL.EditText.Text,
					_firstNameTIL.EditText.Text,
					_lastNameTIL.EditText.Text,
					_bussinessNameTIL.EditText.Text,
					_phoneTIL.EditText.Text,
					_selectedChannel ? GetFindWay() : "",
					true);

				status = true;
			}
			catch (Exception ex)
			{
				status = false;
				eMessage = ex.Message;
			}

			eMessage = eMessage ?? GetString(Resource.String.RegisterSuccessful);

			return new Tuple<bool, string>(status, eMessage);
		}

		/// <summary>
		/// For example, choosing Others and typing "Forum" yields the Others description followed
		/// by " : Forum"; any other channel is sent as its displayed text.
		/// </summary>
		private string GetFindWay()
		{
			var channel = _how_to_find_usTV.Text;
			if (channel == EnumHelper.GetDescription(FindUsChannel.Others))
			{
				return $"{channel} : {_how_to_find_us_otherTIL.EditText.Text}";
			}

			return channel;
		}

		private void PostRegister(Tuple<bool, string> result)
		{
			if (_thread != null)
			{
				// The thread has done its work by now; .NET cannot abort a thread, so it is only let go.
				_thread = null;
			}

			// Setting _dialog to null lets the next PreRegister create a new one.
			if (_dialog != null && _dialog.IsShowing)
			{
				_dialog.Dismiss();
				_dialog = null;
			}

			if (result.Item1)
			{
				FirebaseAnalyticsHelper.LogMethodEvent(
					FirebaseEvent.Login,
					FirebaseMethod.Email);

				var data = new Intent();
				data.PutExtra(EMAIL_KEY, _emailTIL.EditText.Text);
				data.PutExtra(PASSWORD_KEY, _passwordTIL.EditText.Text);
				// The caller reads the credentials from this intent with GetEmailFromData and
				// GetPasswordFromData.
				SetResult(Result.Ok, data);
				Finish();
			}
			else
			{
				
				
				// Item2 holds the exception message caught in DoRegister.
				ShowErrorDialog(result.Item2);
				return;
			}
				
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.register_menu, menu);
			return base.OnCreateOptionsMenu(menu);
		}

		/// <summary>
		/// Home finishes without calling SetResult, so the caller gets the default canceled result;
		/// the confirm button starts validation and registration.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					Finish();
					break;
				case Resource.Id.confirmBtn:
					PreRegister();
					break;
			}

			return base.OnOptionsItemSelected(item);
		}

		private void StartLicenseAgreementActivity()
		{
			this.LogClickEvent("license_agreement_button");
			var title = GetString(Resource.String.termsOfUse);
			// Opens the license agreement PDF bundled in the app's assets.
			var intent = Phone.PdfViewActivity.CreateIntent(this, PdfView.FileType.Assets, "valvolio-end-user-license-agreement.pdf", title);
			StartActivity(intent);
		}

		private void StartPrivacyActivity()
		{
			this.LogClickEvent("privacy_policy_button");
			string url = "https://www.vendor.example/privacy-policy";
			var intent = WebViewActivity.CreateIntent(this, url, GetString(Resource.String.privacyPolicy));
			StartActivity(intent);
		}
	}

	/// <summary>
	/// Adapts a plain Action to a ClickableSpan; a null action makes clicks do nothing.
	/// </summary>
	public class RegisterClickableSpan : ClickableSpan
	{

		private readonly System.Action _clickAction;

		public RegisterClickableSpan(System.Action action)
		{
			_clickAction = action;
		}

		public override void OnClick(View widget)
		{
			_clickAction?.Invoke();
		}
	}
}
