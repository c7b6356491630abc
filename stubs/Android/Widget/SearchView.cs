// Stand-in for the Android host: SearchView (the platform's, and AppCompat's on it): a query text with
// QueryTextChange and QueryTextSubmit; the host's `type ID TEXT` sets the query (and submits it).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class SearchView : LinearLayout
    {
        private readonly EditText edit;

        public SearchView(Context context) : this(context, null) { }

        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            edit = new EditText(context);
            AddView(edit, new LinearLayout.LayoutParams(0, LayoutParams.WrapContent, 1));
            edit.TextChanged += (s, e) => Changed(edit.Text);
            if (attrs is XmlAttributeSet a && a["queryHint"] != null) QueryHint = Resources.Resolve(a["queryHint"]);
        }

        protected SearchView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;

        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;

        public string Query => edit.Text;

        public string QueryHint { get => edit.Hint; set => edit.Hint = value; }

        public void SetQuery(string query, bool submit)
        {
            edit.Text = query;
            // Submits even an empty or blank query, while Android submits only text with non-blank
            // content.
            if (submit) Submit();
        }

        private void Changed(string text)
        {
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, text));
        }

        /// <summary>The keyboard's search key.</summary>
        public void Submit()
        {
            QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(false, Query));
        }

        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; }
            public bool Handled { get; set; }
            public string NewText { get; }
        }

        public class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; }
            public bool Handled { get; set; }
            public string Query { get; }
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class SearchView : Android.Widget.SearchView
    {
        public SearchView(Context context) : base(context) { }

        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected SearchView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
