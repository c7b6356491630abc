/*
 * Renders a sketch's shapes over a background image at the image's pixel size. The shapes are in
 * originSize coordinates, so the canvas is scaled by image size over origin size before the sketch
 * is drawn. The recording is then turned into a new SKImage.
 */
using System.Linq;
using SkiaSharp;

namespace Gartatec.Sketchs.Skia
{
    public static class SketchExtensions
    {
        public static SKImage RenderImage(this Sketch sketch, SKImage image, SKSize originSize)
        {
            // With no shapes, the input image object itself is returned and no new image is made.
            if(!sketch.Shapes.Any())
            {
                return image;
            }

            var recorder = new SKPictureRecorder();
            var canvas = recorder.BeginRecording(SKRect.Create(image.Width, image.Height));
            canvas.DrawImage(image, SKPoint.Empty);

            sketch.DrawSketch(image, originSize, canvas);

            var picture = recorder.EndRecording();
            // The output size comes from the picture's cull rect.
            return SKImage.FromPicture(picture, picture.CullRect.Size.ToSizeI());
        }

        private static void DrawSketch(this Sketch sketch, SKImage image, SKSize originSize, SKCanvas canvas)
        {
            // For example, a 2000-pixel-wide image with an origin width of 1000 gives an xFactor
            // of 2, so sketch coordinates land at double size.
            var xFactor = image.Width / originSize.Width;
            var yFactor = image.Height / originSize.Height;
            canvas.Scale(xFactor, yFactor);

            canvas.DrawSketch(sketch);
        }
    }
}
