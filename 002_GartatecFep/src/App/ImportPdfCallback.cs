using System;
using Gartatec.Droid.App;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Hands ImportPdfResultContract's result on as the project id (null when nothing was
    /// imported).
    /// </summary>
    public class ImportPdfCallback : ActivityResultCallback<string>
    {
        public ImportPdfCallback(Action<string> callback) : base(callback)
        {
        }

        protected override string ConvertResult(Java.Lang.Object result)
        {
            return result?.ToString();
        }
    }
}
