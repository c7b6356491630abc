// Stand-in for OpenTK's math as the app calls it (Vector2/3/4, Quaternion, Matrix4), over System.Numerics.
// The OpenTK package is not taken: its GL classes would clash with the recording GL stand-in (Graphics/GL.cs).
using N = System.Numerics;

namespace OpenTK
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y) { X = x; Y = y; }

        public float Length => (float)System.Math.Sqrt(X * X + Y * Y);

        public float LengthSquared => X * X + Y * Y;

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        internal N.Vector3 Num => new N.Vector3(X, Y, Z);

        public static Vector3 Cross(Vector3 left, Vector3 right)
        {
            var c = N.Vector3.Cross(left.Num, right.Num);
            return new Vector3(c.X, c.Y, c.Z);
        }

        public static float Dot(Vector3 left, Vector3 right) => N.Vector3.Dot(left.Num, right.Num);

        public static Vector3 operator -(Vector3 v) => new Vector3(-v.X, -v.Y, -v.Z);

        public static Vector3 operator /(Vector3 v, float scale) => new Vector3(v.X / scale, v.Y / scale, v.Z / scale);

        public static bool operator ==(Vector3 a, Vector3 b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object obj) => obj is Vector3 v && v == this;

        public override int GetHashCode() => Num.GetHashCode();
    }

    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
    }

    public struct Quaternion
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }

        public static Quaternion Identity => new Quaternion(0, 0, 0, 1);

        // A rotation of angle radians about axis.
        public static Quaternion FromAxisAngle(Vector3 axis, float angle)
        {
            // A zero axis gives NaN components here, since the axis is normalized without a check,
            // while OpenTK returns Identity for a zero axis.
            var q = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Num), angle);
            return new Quaternion(q.X, q.Y, q.Z, q.W);
        }

        public void Normalize()
        {
            var q = N.Quaternion.Normalize(new N.Quaternion(X, Y, Z, W));
            X = q.X;
            Y = q.Y;
            Z = q.Z;
            W = q.W;
        }
    }

    // Row vectors, as in OpenTK: a * b applies a first.
    public struct Matrix4
    {
        private N.Matrix4x4 m;

        private Matrix4(N.Matrix4x4 m) { this.m = m; }

        public float M11 => m.M11;
        public float M12 => m.M12;
        public float M13 => m.M13;
        public float M14 => m.M14;
        public float M21 => m.M21;
        public float M22 => m.M22;
        public float M23 => m.M23;
        public float M24 => m.M24;
        public float M31 => m.M31;
        public float M32 => m.M32;
        public float M33 => m.M33;
        public float M34 => m.M34;
        public float M41 => m.M41;
        public float M42 => m.M42;
        public float M43 => m.M43;
        public float M44 => m.M44;

        public static Matrix4 CreateTranslation(float x, float y, float z) => new Matrix4(N.Matrix4x4.CreateTranslation(x, y, z));

        public static Matrix4 CreateTranslation(Vector3 vector) => CreateTranslation(vector.X, vector.Y, vector.Z);

        public static Matrix4 Rotate(Quaternion q) => new Matrix4(N.Matrix4x4.CreateFromQuaternion(new N.Quaternion(q.X, q.Y, q.Z, q.W)));

        public static Matrix4 Scale(float scale) => new Matrix4(N.Matrix4x4.CreateScale(scale));

        public static Matrix4 operator *(Matrix4 left, Matrix4 right) => new Matrix4(left.m * right.m);
    }
}
