/*
 * Holds three line lists describing one floor outline: inner lines, outer lines and outer parts
 * with no wall on them. TriangulationOnRoom takes only the From point of each inner or outer line,
 * in list order, as a polygon vertex. It closes each missing part with an outer wall surface.
 */
using System.Collections.Generic;
using Gartatec.Fep.FepModel3D.Geometry2D;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    public sealed class M3dFloorSkeleton
    {
        private readonly List<Line2D> inners;
        private readonly List<Line2D> outers;
        private readonly List<Line2D> outerMissingParts;

        public M3dFloorSkeleton()
        {
            inners = new List<Line2D>();
            outers = new List<Line2D>();
            outerMissingParts = new List<Line2D>();
        }

        public List<Line2D> Inners
        {
            get { return inners; }
        }

        public List<Line2D> Outers
        {
            get { return outers; }
        }

        public List<Line2D> OuterMissingParts
        {
            get { return outerMissingParts; }
        }
    }
}
