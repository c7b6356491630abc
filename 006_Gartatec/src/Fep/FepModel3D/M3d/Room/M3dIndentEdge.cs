/*
 * Pairs one M3dEdge, fixed at construction, with an inner texture that starts null; M3dIndent
 * keeps these in order as its polygon.
 */
namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    public sealed class M3dIndentEdge
    {
        private readonly M3dEdge edge;
        private M3dBackgroundImage innerTextureImage;

        public M3dIndentEdge(M3dEdge edge)
        {
            this.edge = edge;
            innerTextureImage = null;
        }

        public M3dEdge Edge
        {
            get
            {
                return edge;
            }
        }

        public M3dBackgroundImage InnerTextureImage
        {
            get { return innerTextureImage; }
            set { innerTextureImage = value; }
        }
    }
}
