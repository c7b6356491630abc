/*
 * Whether a shape is painted as a filled area or as an outline.
 */
namespace Gartatec.Sketchs
{
    public enum PaintStyle
    {
        Fill,
        Stroke
    }
}
