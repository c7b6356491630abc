/*
 * Whether a line is plain, single-arrow or double-arrow.
 */
namespace Gartatec.Sketchs
{
    public enum LineStyle
    {
        Line,
        SingleArrow,
        DoubleArrow
    }
}
