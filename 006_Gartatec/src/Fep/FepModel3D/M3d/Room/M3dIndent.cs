/*
 * Stores one sunken area: a polygon of M3dIndentEdge, a depth that starts at zero and a floor
 * inner texture that starts null. The polygon list is created once and filled in place by callers;
 * M3dFloor and M3dWall each keep a list of these.
 */
using System.Collections.Generic;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    public sealed class M3dIndent
    {
        private readonly List<M3dIndentEdge> polygon;
        private double depth;
        private M3dBackgroundImage floorInnerTextureImage;

        public M3dIndent()
        {
            polygon = new List<M3dIndentEdge>();
            depth = 0.0;
            floorInnerTextureImage = null;
        }

        public List<M3dIndentEdge> Polygon
        {
            get { return polygon; }
        }

        public double Depth
        {
            get { return depth; }
            set { depth = value; }
        }

        public M3dBackgroundImage FloorInnerTextureImage
        {
            get { return floorInnerTextureImage; }
            set { floorInnerTextureImage = value; }
        }
    }
}
