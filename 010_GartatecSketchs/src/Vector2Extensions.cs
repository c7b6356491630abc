using System;
using System.Linq;
using System.Numerics;

namespace Gartatec.Sketchs
{
	public static class Vector2Extensions
	{
		public static float Cross(this Vector2 v1, Vector2 v2)
		{
			// Sign tells on which side of v1 the vector v2 lies; zero means parallel.
			return (v1.X * v2.Y) - (v1.Y * v2.X);
		}

		public static Vector2 Normalize(this Vector2 v)
		{
			// A zero vector gives NaN components.
			return System.Numerics.Vector2.Normalize(v);
		}
		public static Vector2 Rotate(this Vector2 v, float radian)
		{
			float cos = (float)Math.Cos(radian);
			float sin = (float)Math.Sin(radian);

			return new Vector2(
				v.X * cos - v.Y * sin,
				v.X * sin + v.Y * cos);
		}

		// return rad [0, 2π)
		public static float Radian(this Vector2 v)
		{
			var radian = System.Math.Atan2(v.Y, v.X);
			// Example: (0,-1) gives -π/2, shifted to 3π/2.
			if(radian < 0) { radian += 2 * Math.PI; }

			return (float)radian;
		}

		// 左に 90° 回転したベクトル
		public static Vector2 TurnLeft(this Vector2 v) {
			// (x, y) -> (y, -x)

			return new Vector2(v.Y, -v.X);
		}

		// 右に 90° 回転したベクトル
		public static Vector2 TurnRight(this Vector2 v)
		{
			// (x, y) -> (-y, x)

			return new Vector2(-v.Y, v.X);
		}

		public static float DistanceSquared(this Vector2 p1, Vector2 p2)
		{
			return Vector2.DistanceSquared(p1, p2);
		}

		// from :point to :line
		public static float DistanceSquared(this Vector2 point, Vector2 p1, Vector2 p2)
		{
			// Distance to the infinite line through p1 and p2, not the segment; p1 must differ
			// from p2.
			var ap = point - p1; // line p1 -> target point
			var ab = p2 - p1; // line p1 -> p2
			float area = ap.Cross(ab); // twice of the triangle area (peak angle is point) side is p1 -> p2

			// Example: point (0,5), line (0,0)-(10,0): cross -50, 2500 / 100 = 25, distance 5.
			return area * area / ab.LengthSquared();
		}
	}
}
