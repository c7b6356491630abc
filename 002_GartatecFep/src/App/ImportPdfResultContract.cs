using Android.App;
using Android.Content;
using AndroidX.Activity.Result.Contract;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Opens ImportPdfActivity for a PDF and a project (an empty id makes a new project); the
    /// result is the id of the project the pages went into, or null when nothing was imported.
    /// </summary>
    public class ImportPdfResultContract : ActivityResultContract
    {
        public class Input : Java.Lang.Object
        {
            public string ProjectId { get; set; }

            public Android.Net.Uri Uri { get; set; }
        }

        public override Intent CreateIntent(Context context, Java.Lang.Object input)
        {
            var i = (Input)input;
            return ImportPdfActivity.CreateIntent(context, i.ProjectId, i.Uri);
        }

        public override Java.Lang.Object ParseResult(int resultCode, Intent intent)
        {
            if (resultCode != (int)Result.Ok || intent == null)
                return null;
            return ImportPdfActivity.GetProjectIdFromData(intent);
        }
    }
}
