/*
 * Makes top elevations movable and selectable, using the region of their Floor as the polygon for
 * bounds and hit testing.
 */
using Gartatec.GeometryLib;
using Gartatec.Fep.Views;
using Gartatec.Fep.Model;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.Modeling
{
    public class TopElevationExtender : RegionShapeExtender
    {
        public TopElevationExtender()
        {
            Ability = ShapeAbility.CanMove | ShapeAbility.CanSelect;
        }

        public override Polygon2dObj GetRegion(IShape shape)
        {
            return (shape as ITopElevation).Floor.GeoRegion;
        }
    }
}
