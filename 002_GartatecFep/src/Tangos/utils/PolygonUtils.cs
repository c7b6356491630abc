using System;
using Android.Graphics;

namespace Gartatec.Fep.Tangos.utils
{
    /// <summary>
    /// Plane geometry on flat x,y vertex arrays (x0, y0, x1, y1, ...).
    /// </summary>
    public static class PolygonUtils
    {
        public static double GetLineLength(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }

        /// <summary>
        /// The smallest rectangle holding every vertex; empty for no vertices.
        /// </summary>
        public static RectF GetBoundsByVertices(float[] vertices)
        {
            var bounds = new RectF();
            if (vertices == null || vertices.Length < 2)
            {
                return bounds;
            }
            bounds.Set(vertices[0], vertices[1], vertices[0], vertices[1]);
            for (int i = 2; i + 1 < vertices.Length; i += 2)
            {
                bounds.Set(Math.Min(bounds.Left, vertices[i]), Math.Min(bounds.Top, vertices[i + 1]),
                    Math.Max(bounds.Right, vertices[i]), Math.Max(bounds.Bottom, vertices[i + 1]));
            }
            return bounds;
        }

        /// <summary>
        /// Where the line through (px, py) along (dx, dy) meets the line through (qx, qy) along
        /// (ex, ey); null when they are parallel.
        /// </summary>
        public static PointF IntersectLines(double px, double py, double dx, double dy, double qx, double qy, double ex, double ey)
        {
            double cross = dx * ey - dy * ex;
            if (Math.Abs(cross) < 1e-9)
            {
                return null;
            }
            double t = ((qx - px) * ey - (qy - py) * ex) / cross;
            return new PointF((float)(px + t * dx), (float)(py + t * dy));
        }
    }
}
