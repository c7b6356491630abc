/*
 * Draws a sketch's shapes in enumeration order, so later shapes cover earlier ones.
 */
using SkiaSharp;


namespace Gartatec.Sketchs.Skia
{
    public static class Canvas_Sketch
    {
        public static void DrawSketch(this SKCanvas canvas, Sketch sketch)
        {
            foreach (var shape in sketch.Shapes)
            {
                canvas.DrawShape(shape);
            }
        }
    }
}
