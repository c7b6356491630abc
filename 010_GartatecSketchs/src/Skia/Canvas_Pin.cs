/*
 * Draws Image shapes with bitmaps fetched from the static Service, which must be assigned before
 * either method runs. When the service returns null, the bitmap is skipped. The selection draw
 * uses the service's selected-state bitmap and outlines the image bounds.
 */
namespace Gartatec.Sketchs.Skia
{
    public static class Canvas_Pin
    {
        public static IImageService? Service { get; set; }

        public static void DrawImage(this SkiaSharp.SKCanvas canvas, Image image)
        {
            var img = Service.GetImage(image);
            if (img != null)
            {
                canvas.DrawImage(img, image.Bounds.ToSKRect());
            }
        }

        public static void DrawSelection(this SkiaSharp.SKCanvas canvas, Image image)
        {
            var img = Service.GetSelectedImage(image);
            if (img != null)
            {
                canvas.DrawImage(img, image.Bounds.ToSKRect());
            }

            // The light-blue outline is drawn even when the service returned no selected bitmap.
            using(var paint = new SkiaSharp.SKPaint())
            {
                paint.Style = SkiaSharp.SKPaintStyle.Stroke;
                paint.StrokeWidth = 2f;
                paint.Color = SkiaSharp.SKColors.LightSkyBlue;
                canvas.DrawRect(image.Bounds.ToSKRect(), paint);
            }
        }
    }
}
