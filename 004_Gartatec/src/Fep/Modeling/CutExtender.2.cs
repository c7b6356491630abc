/*
 * Lets cut shapes be selected but not moved, and takes their bounds and hit testing from the
 * bounding rectangle of the cut's GeoRegion polygon.
 */
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.Modeling
{
    public class CutExtender : RegionShapeExtender
    {
        public CutExtender()
        {
            Ability = ShapeAbility.CanSelect;
        }

        public override Polygon2dObj GetRegion(IShape shape)
        {
            return (shape as ICut).GeoRegion;
        }
    }
}
