/*
 * Extension helpers that clear a reusable Path and rebuild it as either a crosshair of one
 * horizontal and one vertical line through (x, y) spanning the given width and height, or a single
 * segment between two points.
 */
using Android.Graphics;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing {
    public static class PathExtension {
        public static void CreateCrosshairPath(this Path path,float x,float y,float width,float height)
        {
            // Reset throws away earlier contents so the same Path object can be rebuilt on every
            // frame.
            path.Reset();
            path.MoveTo(0, y);
            path.LineTo(width, y);
            // MoveTo starts a separate subpath, so the vertical line is not joined to the end of
            // the horizontal one.
            path.MoveTo(x, 0);
            path.LineTo(x, height);
        }

        public static void CreateLinePathByTwoPoint(this Path path,float startX,float startY,float endX,float endY)
        {
            path.Reset();
            path.MoveTo(startX, startY);
            path.LineTo(endX, endY);
        }
    }
}
