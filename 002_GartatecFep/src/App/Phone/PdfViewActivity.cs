/*
 * Shows a PDF inside a PdfView that fills the screen. Callers build the launching intent with
 * CreateIntent, which stores the file type as an int, plus the path and title, as extras. OnCreate
 * sets the view up, applies the title and opens the file from those same extras. OnDestroy
 * releases the view.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.App.Phone
{
    [Activity(Label = "PdfWebViewActivity", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class PdfViewActivity : BaseActivity
    {
        const string TYPE_KEY = "type";
        const string PATH_KEY = "path";
        const string TITLE_KEY = "title";

        PdfView _pdfView;

        public static Intent CreateIntent(Context context, PdfView.FileType type, string path, string title)
        {
            var intent = new Intent(context, typeof(PdfViewActivity));
            intent.PutExtra(TYPE_KEY, (int)type);
            intent.PutExtra(PATH_KEY, path);
            intent.PutExtra(TITLE_KEY, title);
            return intent;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _pdfView = new PdfView(this);
            SetContentView(_pdfView);       

            // The title comes only from the intent, so a missing title extra leaves the activity
            // title null.
            Title = Intent.GetStringExtra(TITLE_KEY);

            OpenPdfFile();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _pdfView.Release();
        }

        void OpenPdfFile()
        {
            // If the type extra is absent, the default of -1 is cast to FileType as it stands.
            var type = (PdfView.FileType)Intent.GetIntExtra(TYPE_KEY, -1);
            var path = Intent.GetStringExtra(PATH_KEY);

            _pdfView.OpenPdf(type, path, null);
        }
    }
}
