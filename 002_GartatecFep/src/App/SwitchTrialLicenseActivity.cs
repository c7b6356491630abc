/*
 * Lists trial licenses handed over by the caller and activates the one the user taps, closing when
 * the license is active. CreateIntent parks the list in ParameterPool under a new GUID and passes
 * only the key; InitData reads it back and LoadData gives it to the base list activity, or an
 * empty list when none was found. TrialAdapter sizes each card from the RecyclerView's measured
 * height and the screen width and routes button taps to TryOut. TryOut shows a HUD, runs the cloud
 * request on a thread-pool task and finishes on success or once the error dialog is dismissed. The
 * back key does nothing here.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Licenses;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;
using Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.App
{
	using Android.Content.Res;
	using Android.Graphics;
	using Gartatec.ValvoLio.Setting;

	[Activity(Label = "SwitchTrailLicenseActivity" ,ConfigurationChanges =
		Android.Content.PM.ConfigChanges.Orientation |
		Android.Content.PM.ConfigChanges.ScreenSize |
		Android.Content.PM.ConfigChanges.KeyboardHidden)]
	public class SwitchTrialLicenseActivity
		: RecyclerViewActivity<ITrialLicenseData>
	{
		private const string DATA_KEY = "data_key";

		private List<ITrialLicenseData> _data;

		public static Intent CreateIntent(Context context, List<ITrialLicenseData> data)
		{
			// A fresh GUID per launch keeps lists from separate launches apart in the pool.
			var key = System.Guid.NewGuid().ToString();
			ParameterPool.Instance.PutParameter(key, data);
			return new Intent(context, typeof(SwitchTrialLicenseActivity))
				.PutExtra(DATA_KEY, key);
		}

		public override RecyclerViewAdapter<ITrialLicenseData> CreateAdapter()
		{
			return new TrialAdapter(RecyclerView)
			{
				ButtonClicked = TryOut
			};
		}

		protected override void InitData()
		{
			base.InitData();

			var key = Intent.GetStringExtra(DATA_KEY);
			// May leave _data null; LoadData covers that case.
			_data = ParameterPool.Instance.GetParameter<List<ITrialLicenseData>>(key);
		}

		protected override List<ITrialLicenseData> LoadData()
		{
			if (_data != null)
				return _data;

			return new List<ITrialLicenseData>();
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetTitle(Resource.String.switchLicense);
			RecyclerView.SetBackgroundColor(Color.GhostWhite);
			SupportActionBar?.SetDisplayHomeAsUpEnabled(false);
		}

		/// <summary>
		/// Overridden empty so the back key cannot close the screen.
		/// </summary>
		public override void OnBackPressed() { }

		/// <summary>
		/// Rotation and screen-size changes are handled in place, as the attribute declares, so the
		/// data is refreshed to re-run the bind-time sizing for the new dimensions.
		/// </summary>
		public override void OnConfigurationChanged(Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
			RefreshData();
		}



		protected override RecyclerView.LayoutManager CreateLayoutManager()
		{
			// Phones stack cards vertically; other device types scroll them horizontally.
			if (Setting.DeviceType == DeviceType.AndroidPhone)
			{
				return new LinearLayoutManager(this);
			}

			return new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false);
		}

		protected override RecyclerView.ItemDecoration CreateItemDecoration()
		{
			return new SpacesItemDecoration(20);
		}

		private async void TryOut(ITrialLicenseData data)
		{
			// The HUD covers the screen during the request; the finally block dismisses it on
			// success and failure alike.
			AndHUD.Shared.Show(this, GetString(Resource.String.loading), -1, MaskType.Black);
			try
			{
				// A null item sends a null license id; a false result, meaning not licensed after
				// the call, keeps the activity open.
				if (await ActivateTrialLicense(data?.LicenseId))
				{
					Finish();
				}
			}
			catch (System.Exception ex)
			{
				// Dismissing the error dialog also finishes the activity.
				MessageDialogFragment.Create(this,
					GetString(Resource.String.error),
					ex.Message,
					d =>
					{
						d.Dismiss();
						Finish();
					}
				).Show(SupportFragmentManager, string.Empty);
			}
			finally
			{
				AndHUD.Shared.Dismiss();
			}
		}

		/// <summary>
		/// Runs the synchronous cloud call on the thread pool; a failed call is turned into an
		/// M2CloudException carrying the server message so that TryOut's catch can show it.
		/// </summary>
		private async Task<bool> ActivateTrialLicense(string licenseId)
		{
			return await Task.Run(() =>
			{
				if (!M2Client.Instance.CloudGetTrialLicense(licenseId, out string message))
					throw new M2CloudException(message);

				return M2Client.Instance.License.IsLicensed;
			});
		}

		private class TrialAdapter
			: RecyclerViewAdapter<ITrialLicenseData>
		{
			private RecyclerView _recyclerView;
			public TrialAdapter(RecyclerView recyclerView)
			{
				_recyclerView = recyclerView;
			}

			public System.Action<ITrialLicenseData> ButtonClicked { get; set; }

			public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
			{
				var data = GetItem(position);
				var trialHolder = holder as TrialHolder;

				var layoutParams = holder.ItemView;

				// On phones a card takes half the list's measured height and the full screen
				// width, for example 600 high in a 1200-high list; elsewhere it takes half the
				// screen width and the full list height.
				if (Setting.DeviceType == DeviceType.AndroidPhone)
				{
					layoutParams.LayoutParameters.Height = _recyclerView.MeasuredHeight/2;
					layoutParams.LayoutParameters.Width =
						DeviceUtil.GetScreenWidth(_recyclerView.Context);
				}
				else
				{
					layoutParams.LayoutParameters.Width =
						DeviceUtil.GetScreenWidth(_recyclerView.Context)/2;
					layoutParams.LayoutParameters.Height = _recyclerView.MeasuredHeight;
				}

				trialHolder.SetData(data);
			}

			public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
			{
				var itemView = BaseViewHolder.CreateView(parent, Resource.Layout.item_license_switch);
				var holder = new TrialHolder(itemView, this);
				holder.Button.Click += (s, e) =>
				{
					// The position is read at click time rather than bind time, so it still
					// matches the item after the list changes; a null item is ignored.
					var data = GetItem(holder.AdapterPosition);
					if (data != null)
					{
						this.ButtonClicked?.Invoke(data);
					}
				};

				return holder;
			}
		}

		private class TrialHolder
			: BaseViewHolder
		{

			public TextView Title { get; private set; }
			public TextView Content { get; private set; }
			public Button Button { get; private set; }

			public TrialHolder(View itemView, IItemViewActionCallback callback)
				: base(itemView, callback)
			{
				Title = itemView.FindViewById<TextView>(Resource.Id.licenseTitle);
				Content = itemView.FindViewById<TextView>(Resource.Id.licenseDesc);
				Content.MovementMethod = Android.Text.Method.ScrollingMovementMethod.Instance;
				Button = itemView.FindViewById<Button>(Resource.Id.tryoutButton);
			}

			public void SetData(ITrialLicenseData license)
			{
				// A non-blank alias is preferred over the license name.
				var name = string.IsNullOrWhiteSpace(license.AliasName) ?
					license.LicenseName : license.AliasName;
				Title.Text = name;
				Button.Text = ItemView.Context.GetString(Resource.String.freeTrialLicense, name);

				// From Android N on, compact mode is used and ToString drops the spans, leaving
				// plain text; older versions keep the spanned text.
				if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
				{
					ISpanned spanned = Html.FromHtml( license.DescHtml, FromHtmlOptions.ModeCompact );
					Content.Text = spanned.ToString();
				}
				else
				{
					Content.SetText(Html.FromHtml(license.DescHtml), TextView.BufferType.Spannable);
				}
			}
		}

		public class SpacesItemDecoration : RecyclerView.ItemDecoration
		{
			private readonly int space;

			public SpacesItemDecoration(int space)
			{
				this.space = space;
			}

			/// <summary>
			/// Every item gets left, right and bottom spacing, but only the first item gets top
			/// spacing, so in a vertical list the gap between items is one space, for example 20
			/// and not 40.
			/// </summary>
			public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
			{
				base.GetItemOffsets(outRect, view, parent, state);

				outRect.Left = space;
				outRect.Right = space;
				outRect.Bottom = space;

				if (parent.GetChildAdapterPosition(view) == 0)
				{
					outRect.Top = space;
				}
			}
		}
	}
}
