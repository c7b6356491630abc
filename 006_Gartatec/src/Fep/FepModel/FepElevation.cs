/*
 * An elevation tagged "FepElevation" for XML, adding no members and passing its constructor
 * arguments straight to Elevation.
 */
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel {

    [Xmlable("FepElevation", IsUnique = true)]
    class FepElevation : Elevation {

        protected FepElevation() {
        }

        public FepElevation(Polygon2dObj rhs, double height, bool copyLineData)
            : base(rhs, height, copyLineData) {
        }
    }

} // Gartatec.Fep.FepModel
