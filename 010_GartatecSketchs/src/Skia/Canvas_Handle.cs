/*
 * Draws editing handles over shapes. DrawHandle applies the transform of the handle's target, and
 * DoDrawHandle dispatches by handle kind; only circle handles draw anything. The circle path moves
 * to the handle location and then divides out the enclosing Sketch's scale, so the dot keeps the
 * same size at any zoom. GetSketch finds that Sketch by walking the Parent chain upward from the
 * target.
 */
using SkiaSharp;

using SKPoint = SkiaSharp.SKPoint;

namespace Gartatec.Sketchs.Skia
{
    public static class Canvas_Handle
    {
        /// <summary>
        /// Starts at the shape itself, so a Sketch passed in returns itself. Otherwise it follows
        /// Parent links and returns the first Sketch found, or null when the chain ends without
        /// one.
        /// </summary>
        public static Sketch? GetSketch(this IShape shape)
        {
            while (shape != null)
            {
                if (shape is Sketch sketch)
                {
                    return sketch;
                }

                shape = shape.Parent;
            }

            return default;
        }

        public static void DoDrawHandle(this SKCanvas canvas, IHandle handle)
        {
            switch (handle)
            {
                case ICircleHandle circleHandle:
                    canvas.DrawCircleHandle(circleHandle);
                    break;
                default:
                    break;
            }
        }

        public static void DrawHandle(this SKCanvas canvas, IHandle handle)
        {
            // An identity transform skips the Save, Concat and Restore calls; both branches draw
            // the same handle.
            if(handle.Target.Transform.IsIdentity)
            {
                canvas.DoDrawHandle(handle);
            }
            else
            {
                canvas.Save();
                var matrix = handle.Target.Transform.ToSKMatrix();
                canvas.Concat(ref matrix);
                canvas.DoDrawHandle(handle);
                canvas.Restore();
            }
        }

        static void DrawCircleHandle(this SKCanvas canvas, ICircleHandle handle)
        {
            var point = handle.Location.ToSKPoint();
            canvas.Save();
            canvas.Translate(point);     // 移动中心点

            var sketch = handle.Target.GetSketch();
            // Only the sketch's M11 and M22 are divided out. With a sketch zoom of 2, the local
            // scale becomes 0.5, so a radius of 10 still covers 10 units on screen. The target
            // must sit under a Sketch for this read to have a transform.
            canvas.Scale(1 / sketch.Transform.M11, 1 / sketch.Transform.M22);   // 去除缩放的影响

            // After the translate, the handle centre is the local origin, hence SKPoint.Empty.
            canvas.DrawCircleHandle(SKPoint.Empty, handle.Radius);
            canvas.Restore();
        }

        static void DrawCircleHandle(this SKCanvas canvas, SKPoint point, float radius)
        {
            using (var paint = new SKPaint())
            {
                paint.Style = SKPaintStyle.Fill;
                paint.Color = SKColors.White;
                canvas.DrawCircle(point, radius, paint);

                paint.Color = SKColors.DeepSkyBlue;
                // The blue disc is 2 units smaller than the white one drawn first, which leaves a
                // white ring. A radius of 10 gives a white disc of 10 with a blue disc of 8 inside
                // it.
                canvas.DrawCircle(point, radius - 2F, paint);
            }
        }
    }
}
