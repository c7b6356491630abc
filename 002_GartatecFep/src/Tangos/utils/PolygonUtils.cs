using System;
using Android.Graphics;

namespace Gartatec.Fep.Tangos.utils
{
    /// <summary>
    /// Plane geometry on flat vertex arrays (x0, y0, x1, y1, ...).
    /// </summary>
    public static class PolygonUtils
    {
        public static double GetLineLength(float x1, float y1, float x2, float y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }

        /// <summary>
        /// The smallest rectangle holding every vertex; empty for no vertices.
        /// </summary>
        public static RectF GetBoundsByVertices(float[] vertices)
        {
            if (vertices == null || vertices.Length < 2)
            {
                return new RectF();
            }
            var bounds = new RectF(vertices[0], vertices[1], vertices[0], vertices[1]);
            for (var i = 2; i + 1 < vertices.Length; i += 2)
            {
                bounds.Left = Math.Min(bounds.Left, vertices[i]);
                bounds.Right = Math.Max(bounds.Right, vertices[i]);
                bounds.Top = Math.Min(bounds.Top, vertices[i + 1]);
                bounds.Bottom = Math.Max(bounds.Bottom, vertices[i + 1]);
            }
            return bounds;
        }
    }
}
