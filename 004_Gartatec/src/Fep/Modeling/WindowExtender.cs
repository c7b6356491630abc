/*
 * Makes windows movable and selectable, with bounds and containment taken from the bounding
 * rectangle of the window's GeoRegion polygon.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Modeling
{
    public class WindowExtender : RegionShapeExtender
    {
        public WindowExtender()
        {
            Ability = ShapeAbility.CanMove | ShapeAbility.CanSelect;
        }

        public override Polygon2dObj GetRegion(Gartatec.Fep.Model.IShape shape)
        {
            return (shape as Gartatec.Fep.Model.IWindow).GeoRegion;
        }
    }
}
