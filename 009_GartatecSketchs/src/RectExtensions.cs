/*
 * Builds a transform that places bounds1 inside bounds2: a pure translation between centers when
 * bounds1 fits, otherwise a uniform shrink about the point (center2 − s·center1)/(1 − s), which
 * carries center1 onto center2.
 */
using System;
using System.Numerics;

namespace Gartatec.Sketchs
{
    public static class RectExtensions
    {
        public static Matrix3x2 FitIn(this Rect bounds1, Rect bounds2)
        {
            if (bounds1.Width > bounds2.Width || bounds1.Height > bounds2.Height)
            {
                float scale = Math.Min(bounds2.Width / bounds1.Width, bounds2.Height / bounds1.Height);
                System.Numerics.Vector2 scaleCenter = (bounds2.Center - bounds1.Center * scale) / (1 - scale);
                return Matrix3x2.CreateScale(scale, scaleCenter);
            }

            return Matrix3x2.CreateTranslation(bounds2.Center - bounds1.Center);
        }
    }
}
