using SkiaSharp;

namespace Gartatec.Sketchs.Skia
{
    /// <summary>
    /// Supplies rendered images of a shape, one in its normal look and one in its selected look.
    /// </summary>
    public interface IImageService
    {
        SKImage GetImage(IShape shape);
        SKImage GetSelectedImage(IShape shape);
    }
}
