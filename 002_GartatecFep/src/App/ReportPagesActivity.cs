/*
 * Shows the pages of an already opened PdfRenderer in a full-screen ViewPager, starting at a given
 * page, with the title showing the current and total page count. The renderer is not put into the
 * Intent; CreateIntent stores it in ParameterPool under a fresh GUID key and passes only that key,
 * which OnCreate uses to fetch it back. The adapter is recycled when the activity is destroyed.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Pdf;
using Android.OS;
using Android.Views;
using AndroidX.ViewPager.Widget;
using Gartatec.Droid.App;
using Gartatec.Fep.Widget;
using System;
using ViewPager = AndroidX.ViewPager.Widget.ViewPager;

namespace Gartatec.Fep.App
{
	[Activity(Label = "", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class ReportPagesActivity : BaseActivity
	{
		private const string PDF_INDEX_KEY = "pdf_index_key";
		private const string PDF_RENDERER_KEY = "pdf_renderer_key";

		private ReportPagerAdapter _adapter;
		private int _currentPagePosition = 0;

		public static Intent CreateIntent(Context context, PdfRenderer pdfRenderer, int pdfIndex)
		{
			// A new GUID per launch gives each launch its own ParameterPool slot, so two launches
			// never overwrite each other's renderer.
			var parameterKey = Guid.NewGuid().ToString();
			ParameterPool.Instance.PutParameter(parameterKey, pdfRenderer);
			return new Intent(context, typeof(ReportPagesActivity))
					 .PutExtra(PDF_INDEX_KEY, pdfIndex)
					 .PutExtra(PDF_RENDERER_KEY, parameterKey);
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			var pdfRenderer = ParameterPool.Instance.GetParameter<PdfRenderer>(
				this.Intent.GetStringExtra(PDF_RENDERER_KEY));
			// Without an index the pager starts at the first page.
			var pdfIndex = this.Intent.GetIntExtra(PDF_INDEX_KEY, 0);
			var viewPager = new ViewPager(this)
			{
				LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent),
				Adapter = _adapter = new ReportPagerAdapter(pdfRenderer)
			};

			viewPager.PageSelected += (s, e) =>
			{
				_currentPagePosition = e.Position;
				// Positions are zero-based but the title is one-based: position 2 in a five-page
				// report shows "3/5".
				Title = $"{_currentPagePosition + 1}{'/'}{_adapter.Count}";
			};
			// Jumps to the starting page without a scroll animation.
			viewPager.SetCurrentItem(pdfIndex, false);
			SetContentView(viewPager);
			// The title for the starting page is set directly in the same format.
			Title = $"{pdfIndex + 1}{'/'}{_adapter.Count}";
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// The adapter is released after base teardown, once the pager no longer shows its
			// pages.
			_adapter.Recycled();
		}
	}
}
