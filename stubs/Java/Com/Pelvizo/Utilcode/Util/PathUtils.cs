// Stand-in for the utility library's com.pelvizo.utilcode.util.PathUtils (reached through the 003 binding): the
// public documents folder of the stand-in phone's storage, in the host's data folder.
using Java.Interop;

namespace JavaSide.Pelvizo.Utilcode
{
    [JniTypeSignature("com/pelvizo/utilcode/util/PathUtils")]
    public static class PathUtils
    {
        public static string ExternalDocumentsPath =>
            Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments).AbsolutePath;
    }
}
