/*
 * Computes the rectangle that a Text element occupies.
 */
namespace Gartatec.Sketchs
{
    public interface ITextMeasurer
    {
        Rect Measure(Text text);
    }
}
