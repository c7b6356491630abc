/*
 * Central SkiaSharp dispatch for shapes. DrawShape wraps each shape in its own Transform and picks
 * a type-specific drawer; composites recurse back through DrawShape, so transforms multiply down
 * the tree. DrawSelection does the same for selection overlays, and for a Sketch it draws its
 * selected shapes and then its handles inside the sketch transform. GetPaint builds the SKPaint
 * the drawers use from a shape's stroke, fill and text properties, and the SketchEnviroments
 * overloads build paints from the current tool settings.
 */
using System.Linq;
using System.Numerics;
using Newtonsoft.Json.Linq;
using SkiaSharp;

using SKMatrix = SkiaSharp.SKMatrix;

namespace Gartatec.Sketchs.Skia
{
    public static class Canvas_Shape
    {
        public static void DrawShape(this SKCanvas canvas, IShape shape)
        {
            if (shape.Transform.IsIdentity)
            {
                DoDrawShape(canvas, shape);
            }
            else
            {
                canvas.Save();
                var matrix = shape.Transform.ToSKMatrix();
                canvas.Concat(ref matrix);
                DoDrawShape(canvas, shape);
                canvas.Restore();
            }
        }

        private static void DoDrawShape(SKCanvas canvas, IShape shape)
        {
            // Cases are tested top to bottom, so any concrete type listed here wins over the
            // ICompositeShape loop even if it also implements that interface. A Sketch goes to
            // DrawSketch, and an unknown shape type draws nothing.
            switch(shape)
            {
                case Arrow arrow:
                    canvas.DrawArrow(arrow);
                    break;
                case Text text:
                    canvas.DrawText(text);
                    break;
                case Dimension dimension:
                    canvas.DrawDimension(dimension);
                    break;
                case Rectangle rectangle:
                    canvas.DrawRectangle(rectangle);
                    break;
                case Scribble scribble:
                    canvas.DrawScribble(scribble);
                    break;
                case Sketch sketch:
                    canvas.DrawSketch(sketch);
                    break;
                case Image image:
                    canvas.DrawImage(image);
                    break;
                case ICompositeShape composite:
                    // Each child goes back through DrawShape, so its own transform is concatenated
                    // on top of the composite's.
                    foreach(var child in composite.Subshapes)
                    {
                        canvas.DrawShape(child);
                    }
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Unlike DrawShape, this always saves and concatenates, even for an identity transform.
        /// The single Restore at the end undoes the concat for every case, including the empty
        /// default.
        /// </summary>
        public static void DrawSelection(this SKCanvas canvas, IShape shape)
        {
            canvas.Save();
            var matrix = shape.Transform.ToSKMatrix();
            canvas.Concat(ref matrix);
            switch (shape)
            {
                case Arrow arrow:
                    canvas.DrawSelection(arrow);
                    break;
                case Text text:
                    canvas.DrawSelection(text);
                    break;
                case Dimension dimension:
                    canvas.DrawSelection(dimension);
                    break;
                case Rectangle rectangle:
                    canvas.DrawSelection(rectangle);
                    break;
                case Scribble scribble:
                    canvas.DrawSelection(scribble);
                    break;
                case Image image:
                    canvas.DrawSelection(image);
                    break;
                case Sketch sketch:
                    // Each selected child re-enters DrawSelection and adds its own transform on
                    // top of the sketch's. Handles then draw within the same sketch transform,
                    // followed by their target's transform in DrawHandle.
                    foreach(var child in sketch.Selection)
                    {
                        canvas.DrawSelection(child);
                    }
                    foreach(var handle in sketch.Handles)
                    {
                        canvas.DrawHandle(handle);
                    }
                    break;
                default:
                    break;
            }
            canvas.Restore();
        }

        /// <summary>
        /// Checks run in order, and later ones overwrite earlier settings. An IStroke Rectangle
        /// first gets stroke settings, then its PaintStyle decides stroke or fill while it keeps
        /// that width and colour. Text always ends as a fill paint in its foreground colour and
        /// font size. Every call returns a new paint, which the drawers in these files dispose with
        /// using.
        /// </summary>
        public static SKPaint GetPaint(this IShape shape)
        {
            SKPaint paint = new SKPaint
            {
                IsAntialias = true,
            };

            if(shape is IStroke stroke)
            {
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = stroke.StrokeWidth;
                paint.Color = stroke.StrokeColor;
            }

            if(shape is Rectangle rectangle)
            {
                // Any PaintStyle other than Stroke maps to Fill.
                paint.Style = rectangle.PaintStyle == PaintStyle.Stroke ? SKPaintStyle.Stroke : SKPaintStyle.Fill;
            }

            if(shape is Text text)
            {
                paint.Style = SKPaintStyle.Fill;
                paint.Color = text.ForegroundColor;
                paint.TextSize = text.FontSize;
            }

            return paint;
        }

        public static SKPaint GetPaint(this SketchEnviroments enviroment)
        {
            return new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = enviroment.GetStrokeWidth(),
                Color = enviroment.Color
            };
        }

        /// <summary>
        /// The highlighter uses the current stroke width multiplied by Highlighter.LineWidthFactor
        /// and the current colour with its alpha replaced by Highlighter.Alpha.
        /// </summary>
        public static SKPaint GetHighlighterPaint(this SketchEnviroments enviroment)
        {
            return new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = enviroment.GetStrokeWidth() * Highlighter.LineWidthFactor,
                Color = new SKColor(enviroment.Color).WithAlpha(Highlighter.Alpha),
            };
        }
    }
}
