// Stand-in for the Android host: SearchView (the platform's and AppCompat's): a query text with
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
        private IOnQueryTextListener listener;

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
            if (submit) Submit();
        }

        private void Changed(string text)
        {
            bool handled = listener?.OnQueryTextChange(text) ?? false;
            if (QueryTextChange != null) QueryTextChange(this, new QueryTextChangeEventArgs(handled, text));
        }

        /// <summary>The keyboard's search key.</summary>
        public void Submit()
        {
            bool handled = listener?.OnQueryTextSubmit(Query) ?? false;
            if (QueryTextSubmit != null) QueryTextSubmit(this, new QueryTextSubmitEventArgs(handled, Query));
        }

        public interface IOnQueryTextListener
        {
            bool OnQueryTextChange(string newText);

            bool OnQueryTextSubmit(string query);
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

        public class CloseEventArgs : EventArgs
        {
            public CloseEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class SearchView : Android.Widget.LinearLayout
    {
        private readonly Android.Widget.EditText edit;
        private IOnQueryTextListener listener;

        public SearchView(Context context) : this(context, null) { }

        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            edit = new Android.Widget.EditText(context);
            AddView(edit, new Android.Widget.LinearLayout.LayoutParams(0, LayoutParams.WrapContent, 1));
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
            if (submit) Submit();
        }

        private void Changed(string text)
        {
            bool handled = listener?.OnQueryTextChange(text) ?? false;
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(handled, text));
        }

        /// <summary>The keyboard's search key.</summary>
        public void Submit()
        {
            bool handled = listener?.OnQueryTextSubmit(Query) ?? false;
            QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(handled, Query));
        }

        public interface IOnQueryTextListener
        {
            bool OnQueryTextChange(string newText);

            bool OnQueryTextSubmit(string query);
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
