/*
 * Stroke settings: a width, and a color held as a uint.
 */
namespace Gartatec.Sketchs
{
    public interface IStroke
    {
        float StrokeWidth { get; set; }
        uint StrokeColor { get; set; }
    }
}
