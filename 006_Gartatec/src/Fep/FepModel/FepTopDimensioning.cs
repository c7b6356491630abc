/*
 * A top-view dimension between two points, tagged "FepDimension" for XML and adding the
 * IFepTopDimensioning interface to TopDimensioning.
 */
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel {

    [Xmlable("FepDimension", IsUnique = true)]
    class FepTopDimensioning : TopDimensioning, IFepTopDimensioning {

        protected FepTopDimensioning() {
        }

        public FepTopDimensioning(Point2d from, Point2d to)
            : base(from, to) {
        }
    }

} // Gartatec.Fep.FepModel
