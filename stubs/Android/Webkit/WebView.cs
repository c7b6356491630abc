// Stand-in for the Android host: WebView. There is no browser engine: loading a page records its address,
// reports start and finish to the clients and reads a local file's text (file://, or a bare path as WebView fixes
// it up); the page's scripts run in a JavaScript engine (the Jint package) with no document, and a script the app
// evaluates gives its value as JSON, as a browser hands it back (null where there is no page or it fails).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    /// <summary>
    /// LoadUrl reads the file, runs the page's scripts and calls OnPageStarted before it returns,
    /// and only the progress, the title and OnPageFinished are posted to the UI loop; Android
    /// starts the load and reports all of these later.
    /// </summary>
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

        private readonly List<string> history = new List<string>();

        public void SetWebViewClient(WebViewClient value) => client = value ?? new WebViewClient();

        public void SetWebChromeClient(WebChromeClient value) => chrome = value;

        public void LoadUrl(string url) => LoadUrl(url, null);

        /// <summary>
        /// The headers are ignored, and a URL that is not a local file loads an empty page that
        /// still finishes, where Android would fetch it.
        /// </summary>
        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
        {
            if (client.ShouldOverrideUrlLoading(this, new WebResourceRequest(url))) return;
            Load(url, ReadLocal(url));
        }

        private static string ReadLocal(string url)
        {
            if (url == null || !url.StartsWith("file://") && !url.StartsWith("/")) return null;
            string path = url.StartsWith("/") ? url : Android.Net.Uri.Parse(url).Path;
            if (path.StartsWith("/android_asset/")) path = System.IO.Path.Combine(Android.Content.Res.ResourceTable.AssetsDirectory, path.Substring(15));
            return System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : null;
        }

        private void Load(string url, string content)
        {
            Url = OriginalUrl = url;
            Content = content;
            // The scripts run whatever Settings.JavaScriptEnabled says; Android runs none while it
            // is false.
            scripts = Scripts(content);
            history.Add(url);
            var m = content == null ? null : System.Text.RegularExpressions.Regex.Match(content, "<title>(.*?)</title>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            Title = m != null && m.Success ? m.Groups[1].Value.Trim() : url;
            // A missing file only leaves Content null; Android reports that failure through
            // OnReceivedError, which this stub never calls.
            client.OnPageStarted(this, url, null);
            Android.App.ActivityThread.Post(() =>
            {
                Progress = 100;
                chrome?.OnProgressChanged(this, 100);
                chrome?.OnReceivedTitle(this, Title);
                client.OnPageFinished(this, url);
            });
        }

        public void EvaluateJavascript(string script, IValueCallback resultCallback) =>
            Android.App.ActivityThread.Post(() => { var value = Evaluate(script); resultCallback?.OnReceiveValue(new Java.Lang.String(value)); });

        private Jint.Engine scripts;

        /// <summary>The page's script blocks run in turn; one that needs a document fails alone.</summary>
        private static Jint.Engine Scripts(string content)
        {
            if (content == null) return null;
            var engine = new Jint.Engine();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(content, "<script[^>]*>(.*?)</script>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline))
            {
                try { engine.Execute(m.Groups[1].Value); }
                catch (Exception) { }
            }
            return engine;
        }

        private string Evaluate(string script)
        {
            if (scripts == null) return "null";
            try
            {
                scripts.SetValue("__evaluated", scripts.Evaluate(script));
                var json = scripts.Evaluate("JSON.stringify(__evaluated)");
                return json.Type == Jint.Runtime.Types.String ? json.ToString() : "null";
            }
            catch (Exception)
            {
                return "null";
            }
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool AllowFileAccess { get; set; } = true;
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request?.Url?.ToString());

        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }

        public virtual void OnPageFinished(WebView view, string url) { }

        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual void OnProgressChanged(WebView view, int newProgress) { }

        public virtual void OnReceivedTitle(WebView view, string title) { }
    }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    internal sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(string url) { Url = Android.Net.Uri.Parse(url); }
        public Android.Net.Uri Url { get; }
    }

    public class WebResourceError : Java.Lang.Object
    {
        public WebResourceError(int errorCode, string description) { ErrorCode = errorCode; DescriptionFormatted = new Java.Lang.String(description); }

        public int ErrorCode { get; }

        public Java.Lang.ICharSequence DescriptionFormatted { get; }
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, System.IO.Stream data) { MimeType = mimeType; Encoding = encoding; Data = data; }

        public string MimeType { get; }

        public string Encoding { get; }

        public System.IO.Stream Data { get; }
    }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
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
                // Each child goes at the top-left padding corner; Android's AbsoluteLayout places
                // each child at the x and y of its layout parameters.
                c.Layout(PaddingLeft, PaddingTop, PaddingLeft + c.MeasuredWidth, PaddingTop + c.MeasuredHeight);
            }
        }
    }
}
