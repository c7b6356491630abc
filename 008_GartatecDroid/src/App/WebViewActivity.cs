/*
 * Activity that shows one URL in a WebView with a progress bar. CreateIntent packs the URL and
 * title into extras. InitParameters, called from BaseActivity.OnCreate before the layout is set,
 * reads them back, so _url is ready when InitViews loads it. Subclasses react to page loads by
 * overriding OnPageFinished and ShouldOverrideUrlLoading, which the nested clients call through
 * delegates.
 */
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using System;

namespace Gartatec.Droid.App
{
	[Activity(
		Label = "",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class WebViewActivity : BaseActivity
    {
        private const string URL_KEY = "url";
        private const string TITLE_KEY = "title";

        protected string _url;
        protected ProgressBar _progressBar;
        protected WebView _webView;

        public static Intent CreateIntent(Context context, string url, string title = null)
        {
            var i = new Intent(context, typeof(WebViewActivity));
            i.PutExtra(URL_KEY, url);
            // A null or empty title is stored as an empty string, so InitParameters always finds a
            // title extra.
            if (string.IsNullOrEmpty(title))
                title = string.Empty;
            i.PutExtra(TITLE_KEY, title);

            return i;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_web_view);

            InitViews();
        }

		protected override void InitParameters()
		{
            _url = Intent.GetStringExtra(URL_KEY);
            Title = Intent.GetStringExtra(TITLE_KEY);
        }

		private void InitViews()
		{
            _progressBar = FindViewById<ProgressBar>(Resource.Id.progress_bar);
            // The chrome client reports progress from 0 to 100, matching this maximum.
            _progressBar.Max = 100;

            _webView = FindViewById<WebView>(Resource.Id.web_view);
            _webView.SetWebViewClient(new MyWebViewClient()
            {
                ShouldOverrideUrlLoadingFunc = ShouldOverrideUrlLoading,
                OnPageFinishedEvent = OnPageFinished
            });
            _webView.SetWebChromeClient(new MyWebChromeClient()
            {
                OnProgressChangedAction = (v, p) =>
                {
                    _progressBar.Progress = p;
                    // The bar hides once loading reaches 100 and shows again when a later load
                    // reports lower progress.
                    _progressBar.Visibility = p >= 100 ? ViewStates.Gone : ViewStates.Visible;
                }
            });
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.DomStorageEnabled = true;
            _webView.Settings.AllowFileAccess = true;

            _progressBar.Progress = 0;
            _webView.LoadUrl(_url);
        }

        protected virtual void OnPageFinished(WebView view, string url)
		{
		}

        /// <summary>
        /// The default returns false, which lets the WebView load every URL itself; return true to
        /// handle a URL in code instead.
        /// </summary>
        protected virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            return false;
        }

        /// <summary>
        /// Forwards WebViewClient callbacks to delegates set by the activity, after running the
        /// base implementation.
        /// </summary>
        class MyWebViewClient : WebViewClient
        {
            public Action<WebView> OnReceivedErrorEvent { get; set; }
            public Action<WebView, string> OnPageFinishedEvent { get; set; }
            public Func<WebView, IWebResourceRequest, bool> ShouldOverrideUrlLoadingFunc { get; set; }

            public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
            {
                base.OnReceivedError(view, request, error);

                OnReceivedErrorEvent?.Invoke(view);
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                OnPageFinishedEvent?.Invoke(view, url);
            }

            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                // Only an explicit true from the delegate stops the load; false or a missing
                // delegate falls back to the base behavior.
                if (ShouldOverrideUrlLoadingFunc?.Invoke(view, request) == true)
                    return true;

                return base.ShouldOverrideUrlLoading(view, request);
            }
        }

        /// <summary>
        /// Forwards page-load progress to OnProgressChangedAction after the base handler has run.
        /// </summary>
        class MyWebChromeClient : WebChromeClient
        {
            public Action<WebView, int> OnProgressChangedAction { get; set; }

            public override void OnProgressChanged(WebView view, int newProgress)
            {
                base.OnProgressChanged(view, newProgress);

                OnProgressChangedAction?.Invoke(view, newProgress);
            }
        }
    }
}
