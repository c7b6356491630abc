using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Modeling
{
    /// <summary>
    /// Cut, "cut out" is an operation to make a floor region "missing/empty", such as openning a skylight and so on.
    /// <para>
    /// For Union and Difference the cut operation is identical, but for Intersection, "cut out"
    /// means using the cut area as all the entire area.
    /// </para>
    /// </summary>
    public class CutExtender : RegionShapeExtender
    {
        public CutExtender()
            : base()
        {
            // Cuts cannot be moved or selected.
            Ability = ShapeAbility.None;
        }

        public override Polygon2dObj GetRegion(IShape shape)
        {
            return (shape as ICut).GeoRegion;
        }
    }
}
