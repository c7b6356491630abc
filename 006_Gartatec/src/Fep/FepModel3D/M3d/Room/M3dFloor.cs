/*
 * Stores a room's floor: a contour skeleton, hole skeletons, a thickness, elevations, indents and
 * four texture slots that start null. Each list and the contour are created once and handed out by
 * reference, so callers fill them in place. TriangulationOnRoom builds the outer floor face at z 0
 * from the outer lines and the inner face at FloorThickness from the inner lines. It also starts
 * each floor elevation FloorThickness up the Z axis.
 */
using System.Collections.Generic;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    public sealed class M3dFloor
    {
        private readonly M3dFloorSkeleton contour;
        /// <summary>
        /// Each hole supplies its own inner and outer line loops, which are cut out of the inner
        /// and outer floor faces.
        /// </summary>
        private readonly List<M3dFloorSkeleton> holes;
        /// <summary>
        /// Height of the inner floor face above the outer one; with 0.2, inner floor points and the
        /// origin of every floor elevation sit at z 0.2.
        /// </summary>
        private double floorThickness;
        /// <summary>
        /// Floor elevations share one frame, raised by FloorThickness from the room frame.
        /// </summary>
        private readonly List<M3dElevation> elevations;
        private readonly List<M3dIndent> indents;
        private M3dBackgroundImage floorInnerTextureImage;
        private M3dBackgroundImage floorOuterTextureImage;
        private M3dBackgroundImage ceilingInnerTextureImage;
        private M3dBackgroundImage ceilingOuterTextureImage;

        public M3dFloor()
        {
            contour = new M3dFloorSkeleton();
            holes = new List<M3dFloorSkeleton>();
            floorThickness = 0.0;
            elevations = new List<M3dElevation>();
            indents = new List<M3dIndent>();
            floorInnerTextureImage = null;
            floorOuterTextureImage = null;
            ceilingInnerTextureImage = null;
            ceilingOuterTextureImage = null;
        }

        public M3dFloorSkeleton Contour
        {
            get { return contour; }
        }

        public List<M3dFloorSkeleton> Holes
        {
            get { return holes; }
        }

        public double FloorThickness
        {
            get { return floorThickness; }
            set { floorThickness = value; }
        }

        public List<M3dElevation> Elevations
        {
            get { return elevations; }
        }

        public List<M3dIndent> Indents
        {
            get { return indents; }
        }

        public M3dBackgroundImage FloorInnerTextureImage
        {
            get { return floorInnerTextureImage; }
            set { floorInnerTextureImage = value; }
        }

        public M3dBackgroundImage FloorOuterTextureImage
        {
            get { return floorOuterTextureImage; }
            set { floorOuterTextureImage = value; }
        }

        public M3dBackgroundImage CeilingInnerTextureImage
        {
            get { return ceilingInnerTextureImage; }
            set { ceilingInnerTextureImage = value; }
        }

        public M3dBackgroundImage CeilingOuterTextureImage
        {
            get { return ceilingOuterTextureImage; }
            set { ceilingOuterTextureImage = value; }
        }
    }
}
