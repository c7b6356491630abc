// Stand-in for the Android host: Android.Net.Uri, a parsed address (file://, content://, http(s)://).
namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);

        public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + file.AbsolutePath);

        public abstract string Scheme { get; }

        public abstract string Path { get; }

        public override string ToString() => base.ToString();

        private sealed class StringUri : Uri
        {
            private readonly string text;
            private readonly System.Uri parsed;

            public StringUri(string text)
            {
                this.text = text;
                System.Uri.TryCreate(text, System.UriKind.Absolute, out parsed);
            }

            public override string Scheme => parsed?.Scheme;

            public override string Path => parsed != null ? System.Uri.UnescapeDataString(parsed.AbsolutePath) : text;

            public override string ToString() => text;
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }

        public File(File dir, string name) : this(System.IO.Path.Combine(dir.AbsolutePath, name)) { }

        public string AbsolutePath { get; }

        public string Path => AbsolutePath;

        public string Name => System.IO.Path.GetFileName(AbsolutePath);

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);

        public bool Mkdirs() { System.IO.Directory.CreateDirectory(AbsolutePath); return true; }

        public override string ToString() => AbsolutePath;
    }
}
