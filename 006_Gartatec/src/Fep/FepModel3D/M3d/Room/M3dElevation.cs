/*
 * Stores the data for one raised area: a polygon of edges, holes as edge arrays, a height, further
 * elevations on its ceiling and a ceiling outer texture. Each list is created once in the
 * constructor and handed out by reference, so callers fill it in place. The height starts at zero
 * and the texture at null.
 */
using System.Collections.Generic;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    public sealed class M3dElevation
    {
        private readonly List<M3dElevationEdge> polygon;
        private readonly List<M3dElevationEdge[]> holes;
        private double height;
        /// <summary>
        /// Holds objects of this same type, so elevations can form a tree of any depth.
        /// </summary>
        private readonly List<M3dElevation> ceilingOuterElevations;
        private M3dBackgroundImage ceilingOuterTextureImage;

        public M3dElevation()
        {
            polygon = new List<M3dElevationEdge>();
            holes = new List<M3dElevationEdge[]>();
            height = 0.0;
            ceilingOuterElevations = new List<M3dElevation>();
            ceilingOuterTextureImage = null;
        }

        public List<M3dElevationEdge> Polygon
        {
            get { return polygon; }
        }

        public List<M3dElevationEdge[]> Holes
        {
            get { return holes; }
        }

        public double Height
        {
            get { return height; }
            set { height = value; }
        }

        public List<M3dElevation> CeilingOuterElevations
        {
            get { return ceilingOuterElevations; }
        }

        public M3dBackgroundImage CeilingOuterTextureImage
        {
            get { return ceilingOuterTextureImage; }
            set { ceilingOuterTextureImage = value; }
        }
    }
}
