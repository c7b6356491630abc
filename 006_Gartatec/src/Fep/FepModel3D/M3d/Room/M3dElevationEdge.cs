/*
 * Pairs one M3dEdge, fixed at construction, with an outer texture that starts null and can be set
 * later; M3dElevation keeps these as its polygon and holes.
 */
namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    public sealed class M3dElevationEdge
    {
        private readonly M3dEdge edge;
        private M3dBackgroundImage outerTextureImage;

        public M3dElevationEdge(M3dEdge edge)
        {
            this.edge = edge;
            outerTextureImage = null;
        }

        public M3dEdge Edge
        {
            get
            {
                return edge;
            }
        }

        public M3dBackgroundImage OuterTextureImage
        {
            get { return outerTextureImage; }
            set { outerTextureImage = value; }
        }
    }
}
