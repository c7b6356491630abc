/*
 * Builds small sample shapes (arrows, dimensions and text) drawn in white at fixed coordinates,
 * and renders any shape into a 40×40 RGBA bitmap. To render, the shape's Bounds are fitted into
 * the canvas area with RectExtensions.FitIn. The resulting matrix is concatenated onto a Skia
 * canvas, and Canvas_Shape.DrawShape paints the shape. The Skia bitmap is then converted into an
 * Android Bitmap.
 */
using Android.Graphics;
using Gartatec.Sketchs.Skia;
using SkiaSharp.Views.Android;

namespace Gartatec.Sketchs
{
    public static class ShapeHelper
    {
        /// <summary>
        /// A 20-unit diagonal arrow whose stroke width is the only thing that varies with the size;
        /// arrow and line styles stay at the Arrow defaults.
        /// </summary>
        public static IShape GetShape(ShapeSize shapeSize)
        {
            return new Arrow(new System.Numerics.Vector2(0, 20),
                new System.Numerics.Vector2(20, 0))
            {
                StrokeWidth = SketchEnviroments.GetStrokeWidth(shapeSize),
                StrokeColor = Gartatec.Sketchs.Convert.ToUInt(Color.White)
            };
        }

        public static IShape GetSingleArrowShape(ArrowStyle arrowStyle)
        {
            return GetArrowShape(arrowStyle, LineStyle.SingleArrow);
        }

        public static IShape GetDoubleArrowShape(ArrowStyle arrowStyle)
        {
            return GetArrowShape(arrowStyle, LineStyle.DoubleArrow);
        }

        /// <summary>
        /// Both arrow variants use the same 30-unit diagonal and the small stroke width, differing
        /// only in line style.
        /// </summary>
        private static IShape GetArrowShape(ArrowStyle arrowStyle,LineStyle style)
        {
            return new Arrow(new System.Numerics.Vector2(0, 30),
                new System.Numerics.Vector2(30, 0))
            {
                ArrowStyle = arrowStyle,
                LineStyle = style,
                StrokeWidth = SketchEnviroments.GetStrokeWidth(ShapeSize.Small),
                StrokeColor = Gartatec.Sketchs.Convert.ToUInt(Color.White)
            };
        }

        /// <summary>
        /// "?" is placeholder dimension text; the nested Arrow initializer sets ArrowStyle on the
        /// Dimension's existing Arrow object instead of assigning a new one.
        /// </summary>
        public static IShape GetShape(ArrowStyle arrowStyle, Dimension.TextLocations textLocations)
        {
            return new Dimension(new System.Numerics.Vector2(0, 30),
                new System.Numerics.Vector2(30, 0), "?")
            {
                TextLocation = textLocations,
                StrokeWidth = SketchEnviroments.GetStrokeWidth(ShapeSize.Small),
                StrokeColor = Gartatec.Sketchs.Convert.ToUInt(Color.White),
                Arrow = {ArrowStyle = arrowStyle}
            };
        }

        public static IShape GetShape(Dimension.TextLocations textLocations)
        {
            return new Dimension(new System.Numerics.Vector2(0, 30),
                new System.Numerics.Vector2(30, 0), "?")
            {
                TextLocation = textLocations,
                StrokeWidth = SketchEnviroments.GetStrokeWidth(ShapeSize.Small),
                StrokeColor = Gartatec.Sketchs.Convert.ToUInt(Color.White)
            };
        }

        /// <summary>
        /// Text is drawn at 80% of the requested size, so 20 becomes 16.
        /// </summary>
        public static IShape GetShape(float fontSize)
        {
            return new Text("A")
            {
                FontSize = fontSize * 0.8f,
                ForegroundColor = Gartatec.Sketchs.Convert.ToUInt(Color.White)
            };
        }

        /// <summary>
        /// With the default inset, each side of the 40×40 area shrinks by 8 (20% of 40), leaving a
        /// 24×24 region at (8,8); with shouldInset false the shape may fill the whole 40×40 bitmap.
        /// </summary>
        public static Bitmap GetBitmap(IShape shape, bool shouldInset = true)
        {
            var rect = new RectF(0, 0, 40, 40);
            var destination = new SkiaSharp.SKBitmap((int) rect.Width(), (int) rect.Height(), SkiaSharp.SKColorType.Rgba8888,
                SkiaSharp.SKAlphaType.Premul);
            var skCanvas = new SkiaSharp.SKCanvas(destination);
            if (shouldInset)
            {
                rect.Inset(rect.Width() * 0.2f, rect.Height() * 0.2f);
            }

            // FitIn only shrinks, so a shape smaller than the region is centered at its own size
            // rather than enlarged.
            var transform = RectExtensions.FitIn(shape.Bounds, rect.ToRect()).ToSKMatrix();
            skCanvas.Concat(ref transform);
            Gartatec.Sketchs.Skia.Canvas_Shape.DrawShape(skCanvas,shape);
            return destination.ToBitmap();
        }
    }
}
