/*
 * Shows a shape's HTML form in a WebView and keeps the form data in step with the shape.
 * CreateIntent puts the shape in the parameter pool and the template path in the intent;
 * InitParameters reads both back and builds a derived page for the base activity to load. Once the
 * page loads, the shape's saved data is pushed in through m2SetMetaData. On pause or the settings
 * item, m2GetMetaData reads the data back, and OnReceiveValue receives it later, commits any
 * change and may open the apply-to dialog.
 */
using System.IO;
using System.Text.RegularExpressions;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using AndroidX.Fragment.App;
using Gartatec.Droid.App;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.App
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class ShapeHtmlFormViewActivity : WebViewActivity, IValueCallback
    {
        const string _newHtmFileName = "new.htm";
        const string _defualtHtmFileName = "default.htm";
        const string ShapeKey = "shape_html_form_shape";
        const string HtmlKey = "shape_html_form_html";
        IShape Shape;
        string HtmlPath;
        bool _showApplyToDialog;
        public static Intent CreateIntent(Context context, IShape shape)
        {
            var intent = new Intent(context, typeof(ShapeHtmlFormViewActivity));
            ParameterPool.Instance.PutParameter(ShapeKey, shape);
            var templatePath = M2Client.Instance.ProfileMgr.GetShapeHtmlFormUrl(shape.ShapeType, HtmlFormSize.Normal);
            intent.PutExtra(HtmlKey, templatePath);
            return intent;
        }

        protected override void InitParameters()
        {
            base.InitParameters();
            HtmlPath = Intent.GetStringExtra(HtmlKey);
            Shape = ParameterPool.Instance.GetParameter<IShape>(ShapeKey);
            // The URL is the path of the derived page, or null if building that page failed.
            _url = LoadHTMLFile();
        }

        protected override void OnPause()
        {
            base.OnPause();
            Save();
        }

        public void Save()
        {
            // The script result arrives later in OnReceiveValue, because this activity is passed
            // as the callback.
            _webView.EvaluateJavascript("m2GetMetaData()", this);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.shape_html_form, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.setting:
                    // The flag is set before saving so that OnReceiveValue opens the dialog once
                    // the form data has been handled.
                    _showApplyToDialog = true;
                    Save();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        void ShowApplyToOther()
        {
            new ApplyFloorConditionDialog(this, Shape.Model, Shape as ILabelShape).Show();
        }

        protected override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            // Data is pushed only after the page has finished loading, when its script functions
            // exist.
            Load();
        }

        private string GetHtmlFormValue()
        {
            string v;
            Shape.Model.GetShapeHtmlData(Shape, out v);
            return v;
        }

        private void Load()
        {
            var val = GetHtmlFormValue();
            if (!string.IsNullOrEmpty(val))
            {
                // Escapes the data for a single-quoted JavaScript string. Backslashes go first so
                // that the ones added later are not doubled; for example, it's becomes it\'s.
                var escaped = val.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\n", "\\n").Replace("\r", "\\r");
                var command = "m2SetMetaData(\'" + escaped + "\')";
                _webView.EvaluateJavascript(command, null);
            }
        }

        private string LoadHTMLFile()
        {
            try
            {
                var htmlFileName = Path.GetFileName(HtmlPath);
                // Swaps the file name for new.htm in the same folder, so forms/a.htm becomes
                // forms/new.htm; once that page exists it is reused as is.
                var newHTMLPath = HtmlPath.Replace(htmlFileName, _newHtmFileName);

                if (!File.Exists(newHTMLPath))
                {
                    var html = File.ReadAllText(HtmlPath);

                    // Takes the template's first script block, from "<script" through the end of
                    // its closing tag. If the template has none, the index is -1, the next search
                    // throws, and the catch makes the method return null.
                    int sidx = html.IndexOf("<script");
                    int eidx = html.IndexOf("</script>", sidx);
                    var scriptValue = html.Substring(sidx, eidx - sidx + "</script>".Length);

                    var defaultHTML = File.ReadAllText(HtmlPath.Replace(htmlFileName, _defualtHtmFileName));
                    // The script block is inserted just before the first "<head>" tag of
                    // default.htm.
                    var newHtmlValue = defaultHTML.Insert(defaultHTML.IndexOf("<head>"), scriptValue);
                    File.WriteAllText(newHTMLPath, newHtmlValue);
                }

                return newHTMLPath;
            }
            catch (System.Exception)
            {

            }

            return null;
        }

        public void OnReceiveValue(Java.Lang.Object value)
        {
            var oldVal = GetHtmlFormValue();
            // EvaluateJavascript returns the result JSON-encoded, so a JavaScript null or
            // undefined arrives as the text "null" and is ignored.
            if (value is Java.Lang.String && value.ToString() != "null")
            {
                var val = value.ToString();
                var newVal = Regex.Unescape(val);
                // Unescaping and then dropping the first and last characters strips the JSON
                // quotes, so the received "abc" with its quotes becomes abc.
                newVal = newVal.Substring(1, newVal.Length - 2);
                if (oldVal != newVal)
                {
                    ShapeHelper.Commit<IShape, string>(Shape, val, (sp, v) =>
                    {
                        sp.Model.SetShapeHtmlData(sp, newVal);
                    }, true);
                }
            }
            // The apply-to dialog opens after every callback that follows the settings item,
            // whether or not the data changed.
            if (_showApplyToDialog)
            {
                _showApplyToDialog = false;
                ShowApplyToOther();
            }
        }
    }
}
