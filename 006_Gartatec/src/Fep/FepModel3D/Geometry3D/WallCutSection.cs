namespace Gartatec.Fep.FepModel3D.Geometry3D
{
    /// <summary>
    /// The four reveals of an opening: the jambs, the head and the sill.
    /// </summary>
    public sealed class WallCutSection
    {
        public readonly WallCutSectionPart left;
        public readonly WallCutSectionPart right;
        public readonly WallCutSectionPart top;
        public readonly WallCutSectionPart bottom;

        public WallCutSection(WallCutSectionPart left, WallCutSectionPart right, WallCutSectionPart top, WallCutSectionPart bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }
}
