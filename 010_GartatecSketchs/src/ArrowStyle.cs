/*
 * Arrowhead kinds; when drawn, the ToBar members also get a perpendicular bar.
 */
namespace Gartatec.Sketchs
{
    public enum ArrowStyle
    {
        Barb,
        EquilateralTriangle,
        Triangle30ToBar,
        Triangle45ToBar,
        Triangle60ToBar,
        Barb30ToBar,
        Barb45ToBar,
        Barb60ToBar
    }
}
