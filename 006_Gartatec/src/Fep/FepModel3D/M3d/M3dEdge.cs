/*
 * Represents a floor edge as 2D segments. A straight edge gives its single line; an arc edge keeps
 * its center and the chords already cut from it. Callers treat both kinds the same way through
 * GetLines.
 */
using Gartatec.Fep.FepModel3D.Geometry2D;

namespace Gartatec.Fep.FepModel3D.M3d
{
    /// <summary>
    /// 兩種 line 可能, 為與牆共用弧線邊, arc/line
    /// </summary>
    public abstract class M3dEdge
    {
        public abstract Line2D[] GetLines();
    }

    public sealed class M3dEdgeLine : M3dEdge
    {
        private readonly Line2D part;

        public M3dEdgeLine (Line2D part)
        {
            this.part = part;
        }

        public Line2D Part
        {
            get
            {
                return part;
            }
        }

        public override Line2D[] GetLines()
        {
            // A new one-element array is built on each call.
            return new Line2D[] { part };
        }
    }

    public sealed class M3dEdgeArc : M3dEdge
    {
        private readonly Point2D center;
        private readonly Line2D[] parts;

        public M3dEdgeArc (Point2D center, Line2D[] parts)
        {
            this.center = center;
            this.parts = parts;
        }

        public Point2D Center
        {
            get
            {
                return center;
            }
        }

        public Line2D[] Parts
        {
            get
            {
                return parts;
            }
        }

        public override Line2D[] GetLines()
        {
            // The stored array itself is returned, so a caller that changes it also changes this
            // edge.
            return parts;
        }
    }
}
