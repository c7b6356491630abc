/*
 * Makes elevation shapes movable and selectable, and takes their bounds and containment from the
 * bounding rectangle of the elevation's GeoRegion polygon.
 */
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Modeling
{
    public class ElevationExtender : RegionShapeExtender
    {
        public ElevationExtender()
        {
            Ability = ShapeAbility.CanMove | ShapeAbility.CanSelect;
        }

        public override Polygon2dObj GetRegion(IShape shape)
        {
            return (shape as IElevation).GeoRegion;
        }
    }
}
