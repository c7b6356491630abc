using Gartatec.Fep.FepModel3D.M3d;

namespace Gartatec.Fep.FepModel3D.Geometry3D
{
    /// <summary>
    /// One reveal of an opening across the wall thickness: the full strip, and its halves on the
    /// inner (near) and outer (far) side.
    /// </summary>
    public sealed class WallCutSectionPart
    {
        public readonly SurfacePart full;
        public readonly SurfacePart near;
        public readonly SurfacePart far;

        public WallCutSectionPart(SurfacePart full, SurfacePart near, SurfacePart far)
        {
            this.full = full;
            this.near = near;
            this.far = far;
        }
    }
}
