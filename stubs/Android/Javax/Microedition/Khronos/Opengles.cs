// Stand-in for the Android host: Javax.Microedition.Khronos.Opengles (the GL 1.0 interface a renderer is handed).
// Nothing is rendered: calls are recorded (OpenTK.Graphics.GLRecorder) and a read-back gives blank pixels.
namespace Javax.Microedition.Khronos.Opengles
{
    public interface IGL : Android.Runtime.IJavaObject { }

    public interface IGL10 : IGL
    {
        void GlReadPixels(int x, int y, int width, int height, int format, int type, Java.Nio.Buffer pixels);
    }

    public static class GL10
    {
        public const int GlUnsignedByte = 0x1401;
        public const int GlRgba = 0x1908;
    }

    internal sealed class Gl10 : Java.Lang.Object, IGL10
    {
        public void GlReadPixels(int x, int y, int width, int height, int format, int type, Java.Nio.Buffer pixels) =>
            OpenTK.Graphics.GLRecorder.Record(nameof(GlReadPixels), x, y, width, height, format, type);
    }
}
