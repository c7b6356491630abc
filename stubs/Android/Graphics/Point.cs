// Stand-in for the Android host: Android.Graphics.Point and PointF, integer and float points.
namespace Android.Graphics
{
    public class Point : Java.Lang.Object
    {
        public int X;
        public int Y;

        public Point() { }

        public Point(int x, int y) { X = x; Y = y; }

        public override string ToString() => "Point(" + X + ", " + Y + ")";
    }

    public class PointF : Java.Lang.Object
    {
        public float X;
        public float Y;

        public PointF() { }

        public PointF(float x, float y) { X = x; Y = y; }

        public void Set(float x, float y) { X = x; Y = y; }

        public override string ToString() => "PointF(" + X + ", " + Y + ")";
    }
}
