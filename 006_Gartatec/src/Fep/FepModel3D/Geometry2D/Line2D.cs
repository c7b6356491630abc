/*
 * Holds a segment as two Point2D ends; Length is the distance between them, the length of the
 * Vector2D To minus From.
 */
namespace Gartatec.Fep.FepModel3D.Geometry2D
{
    using System;
    /// <summary>
    /// A segment from From to To.
    /// </summary>
    [Serializable]
    public struct Line2D
    {
        public Point2D From { get; set; }
        public Point2D To { get; set; }

        public double Length
        {
            get
            {
                return (this.To - this.From).Length;
            }
        }
        public override string ToString()
        {
            return string.Format("{0} - {1}", this.From, this.To);
        }
    }
}
