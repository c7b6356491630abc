// Stand-in for the Android host: WebView. There is no browser engine: loading a page records its address,
// reports start and finish to the clients and reads a local file's text (file://); scripts evaluate to null.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : Android.Widget.AbsoluteLayout
    {
        private WebViewClient client = new WebViewClient();
        private WebChromeClient chrome;

        public WebView(Context context) : base(context) { }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public string OriginalUrl { get; private set; }

        public string Title { get; private set; }

        /// <summary>The text of the page loaded (a local file's or the data handed in).</summary>
        public string Content { get; private set; }

        public int Progress { get; private set; }

        public bool CanGoBack() => history.Count > 1;

        private readonly List<string> history = new List<string>();

        public void SetWebViewClient(WebViewClient value) => client = value ?? new WebViewClient();

        public void SetWebChromeClient(WebChromeClient value) => chrome = value;

        public WebViewClient WebViewClient => client;

        public WebChromeClient WebChromeClient => chrome;

        public static void SetWebContentsDebuggingEnabled(bool enabled) { }

        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) { }

        public void LoadUrl(string url) => LoadUrl(url, null);

        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
        {
            if (client.ShouldOverrideUrlLoading(this, new WebResourceRequest(url))) return;
            Load(url, ReadLocal(url));
        }

        public void LoadData(string data, string mimeType, string encoding) => Load("data:" + mimeType, data);

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => Load(baseUrl ?? "about:blank", data);

        private static string ReadLocal(string url)
        {
            if (url == null || !url.StartsWith("file://")) return null;
            string path = Android.Net.Uri.Parse(url).Path;
            if (path.StartsWith("/android_asset/")) path = System.IO.Path.Combine(Android.Content.Res.ResourceTable.AssetsDirectory, path.Substring(15));
            return System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : null;
        }

        private void Load(string url, string content)
        {
            Url = OriginalUrl = url;
            Content = content;
            history.Add(url);
            var m = content == null ? null : System.Text.RegularExpressions.Regex.Match(content, "<title>(.*?)</title>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            Title = m != null && m.Success ? m.Groups[1].Value.Trim() : url;
            client.OnPageStarted(this, url, null);
            Android.App.ActivityThread.Post(() =>
            {
                Progress = 100;
                chrome?.OnProgressChanged(this, 100);
                chrome?.OnReceivedTitle(this, Title);
                client.OnPageFinished(this, url);
            });
        }

        public void Reload() { if (Url != null) LoadUrl(Url); }

        public void StopLoading() { }

        public void GoBack()
        {
            if (history.Count < 2) return;
            history.RemoveAt(history.Count - 1);
            string url = history[history.Count - 1];
            history.RemoveAt(history.Count - 1);
            LoadUrl(url);
        }

        public void ClearCache(bool includeDiskFiles) { }

        public void ClearHistory() => history.Clear();

        public void EvaluateJavascript(string script, IValueCallback resultCallback) =>
            Android.App.ActivityThread.Post(() => resultCallback?.OnReceiveValue(new Java.Lang.String("null")));

        public void Destroy() { }

        public void OnPause() { }

        public void OnResume() { }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool AllowFileAccess { get; set; } = true;
        public bool AllowContentAccess { get; set; } = true;
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; } = true;
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public bool DatabaseEnabled { get; set; }
        public string UserAgentString { get; set; } = "Mozilla/5.0 (Linux; Android 14; Host) Gartatec";
        public string DefaultTextEncodingName { get; set; } = "UTF-8";
        public int TextZoom { get; set; } = 100;
        public CacheModes CacheMode { get; set; } = CacheModes.Default;
        public MixedContentHandling MixedContentMode { get; set; }
        public void SetSupportZoom(bool support) { }
        public void SetAppCacheEnabled(bool flag) { }

        public enum CacheModes { Default = -1, Normal = 0, CacheElseNetwork = 1, NoCache = 2, CacheOnly = 3 }

        public enum MixedContentHandling { AlwaysAllow = 0, NeverAllow = 1, CompatibilityMode = 2 }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request?.Url?.ToString());

        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }

        public virtual void OnPageFinished(WebView view, string url) { }

        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }

        public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse) { }

        public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => null;
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual void OnProgressChanged(WebView view, int newProgress) { }

        public virtual void OnReceivedTitle(WebView view, string title) { }

        public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result) => false;
    }

    public class JsResult : Java.Lang.Object
    {
        public void Confirm() { }

        public void Cancel() { }
    }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
        string Method { get; }
        bool IsForMainFrame { get; }
        bool HasGesture { get; }
        IDictionary<string, string> RequestHeaders { get; }
    }

    internal sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(string url) { Url = Android.Net.Uri.Parse(url); }
        public Android.Net.Uri Url { get; }
        public string Method => "GET";
        public bool IsForMainFrame => true;
        public bool HasGesture => false;
        public IDictionary<string, string> RequestHeaders { get; } = new Dictionary<string, string>();
    }

    public class WebResourceError : Java.Lang.Object
    {
        public WebResourceError(int errorCode, string description) { ErrorCode = errorCode; DescriptionFormatted = new Java.Lang.String(description); }

        public int ErrorCode { get; }

        public Java.Lang.ICharSequence DescriptionFormatted { get; }

        public string Description => DescriptionFormatted?.ToString();
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, System.IO.Stream data) { MimeType = mimeType; Encoding = encoding; Data = data; }

        public string MimeType { get; }

        public string Encoding { get; }

        public System.IO.Stream Data { get; }

        public int StatusCode { get; set; } = 200;
    }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class CookieManager : Java.Lang.Object
    {
        public static CookieManager Instance { get; } = new CookieManager();

        public void SetAcceptCookie(bool accept) { }

        public void RemoveAllCookies(IValueCallback callback) { }

        public void Flush() { }
    }
}

namespace Android.Widget
{
    public class AbsoluteLayout : ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context) { }

        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected AbsoluteLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasureChildren(widthMeasureSpec, heightMeasureSpec);
            SetMeasuredDimension(ResolveSize(SuggestedMinimumWidth, widthMeasureSpec), ResolveSize(SuggestedMinimumHeight, heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                var c = GetChildAt(i);
                c.Layout(PaddingLeft, PaddingTop, PaddingLeft + c.MeasuredWidth, PaddingTop + c.MeasuredHeight);
            }
        }
    }
}
