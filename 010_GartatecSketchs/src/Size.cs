/*
 * A float width and height pair with value equality.
 */
using System;

namespace Gartatec.Sketchs
{
    public struct Size : IEquatable<Size>
    {
        public float Width { get; set; }
        public float Height { get; set; }

        public Size(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public bool Equals(Size size)
        {
            // Floats are compared exactly, with no tolerance.
            return Width == size.Width && Height == size.Height;
        }

        public override bool Equals(object obj)
        {
            // The type test also rejects null, so only a boxed Size can match.
            if (obj == null || !(obj is Size)) return false;
            return Equals((Size)obj);
        }

        public static bool operator ==(Size left, Size right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Size left, Size right)
        {
            return !left.Equals(right);
        }

        public override int GetHashCode()
        {
            // XOR gives swapped sizes such as (2,3) and (3,2) the same hash, though they still
            // compare unequal.
            return Width.GetHashCode() ^ Height.GetHashCode();
        }
    }
}
