/*
 * Models a wall's horizontal cross section as either one straight part or an arc made of several
 * parts around a center point. Each part pairs an inner and an outer 2D line. The base class has
 * only a protected constructor, so it is created only through a derived type.
 */
using Gartatec.Fep.FepModel3D.Geometry2D;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    public abstract class M3dWallSection
    {
        protected M3dWallSection()
        {
        }
    }

    /// <summary>
    /// Straight section made of a single part; TriangulationOnRoom uses its Inner line to place the
    /// wall's elevations.
    /// </summary>
    public sealed class M3dWallSectionLine : M3dWallSection
    {
        private readonly M3dWallSectionPart part;

        public M3dWallSectionLine(M3dWallSectionPart part)
        {
            this.part = part;
        }

        public M3dWallSectionPart Part
        {
            get { return part; }
        }
    }

    /// <summary>
    /// Arc section: the center and the parts array are kept as given, with no copy of the array.
    /// </summary>
    public sealed class M3dWallSectionArc : M3dWallSection
    {
        private readonly Point2D center;
        private readonly M3dWallSectionPart[] parts;

        public M3dWallSectionArc(Point2D center, M3dWallSectionPart[] parts)
        {
            this.center = center;
            this.parts = parts;
        }

        public Point2D Center
        {
            get { return center; }
        }

        public M3dWallSectionPart[] Parts
        {
            get { return parts; }
        }
    }

    /// <summary>
    /// One straight piece of a section, holding its inner-face line and its outer-face line.
    /// </summary>
    public sealed class M3dWallSectionPart
    {
        private readonly Line2D inner;
        private readonly Line2D outer;

        public M3dWallSectionPart(Line2D inner, Line2D outer)
        {
            this.inner = inner;
            this.outer = outer;
        }

        public Line2D Inner
        {
            get { return inner; }
        }

        public Line2D Outer
        {
            get { return outer; }
        }
    }
}
