/*
 * Specialises FrameLine as the split-line shape held by wall-layer lines, passing each
 * constructor's endpoints, direction or line to the base.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
    public abstract class WallLayerSplitLine
        : FrameLine, IWallLayerSplitLine
    {
        public WallLayerSplitLine()
        { }

        public WallLayerSplitLine( Point2d from, Point2d to )
            : base( from, to )
        {}

        public WallLayerSplitLine( Point2d from, Vector2d vt )
            : base( from, vt )
        {}

        public WallLayerSplitLine( Line2dAbs rhs )
            : base( rhs )
        {
        }

        /// <summary>
        /// Overrides the base value so this shape reports itself as a WallLayerSplitLine.
        /// </summary>
        public override ShapeType ShapeType
        {
            get
            {
                return ShapeType.WallLayerSplitLine;
            }
        }
    }
}
