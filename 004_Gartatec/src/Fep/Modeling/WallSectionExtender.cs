/*
 * Makes wall sections selectable and takes their bounds and containment from the bounding
 * rectangle of their GeoRegion.
 */
using Gartatec.GeometryLib;
using Gartatec.Fep.Views;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Modeling
{
    public class WallSectionExtender : RegionShapeExtender
    {
        public WallSectionExtender()
        {
            Ability = ShapeAbility.CanSelect;
        }

        public override Polygon2dObj GetRegion(IShape shape)
        {
            return (shape as IWallSection).GeoRegion;
        }
    }
}
