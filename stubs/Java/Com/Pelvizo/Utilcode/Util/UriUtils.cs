// Stand-in for the utility library's com.pelvizo.utilcode.util.UriUtils (reached through the 003 binding): the file
// behind an address, where it names one (file://, or a content:// address the stand-in handed out for a file).
using Java.Interop;

namespace JavaSide.Pelvizo.Utilcode
{
    [JniTypeSignature("com/pelvizo/utilcode/util/UriUtils")]
    public static class UriUtils
    {
        public static Java.IO.File Uri2File(Android.Net.Uri uri)
        {
            var path = Android.Content.ContentResolver.FileOf(uri);
            return path == null ? null : new Java.IO.File(path);
        }
    }
}
