namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    /// <summary>
    /// Offsets that push the inner and outer wall faces along their normals, so faces that share
    /// a plane do not flicker; the default 0.0 applies no offset.
    /// </summary>
    public class ZFightingOption
    {
        public double WallInnerOffsetZ { get; set; }
        public double WallOuterOffsetZ { get; set; }
    }
}
