/*
 * Draws one straight segment by building a temporary Path from the start point to the end point
 * and stroking it with the given paint. The Path is disposed right after drawing.
 */
using Android.Graphics;

namespace Gartatec.Droid.Utils
{
    public static class CanvasExtensions
    {
        public static void DrawLineByPath(this Canvas canvas, float startX, float startY, float endX, float endY, Paint paint)
        {
            using (var path = new Path())
            {
                path.MoveTo(startX, startY);
                path.LineTo(endX, endY);
                canvas.DrawPath(path, paint);
            }
        }
    }
}
