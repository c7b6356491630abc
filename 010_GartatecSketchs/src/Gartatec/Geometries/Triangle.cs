/*
 * Tests whether a point lies in a triangle using barycentric weights; points on the edges and
 * corners count as inside.
 */
using System;
using System.Numerics;

namespace Gartatec.Geometries
{
	public static class Triangle
	{
		public static bool Contains(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 point)
		{
			float A = p1.X * (p2.Y - p3.Y) + p1.Y * (p3.X - p2.X) + p2.X * p3.Y - p2.Y * p3.X;
			// A is twice the signed area, s is the weight of p2 and t is the weight of p3. For
			// p1=(0,0), p2=(1,0), p3=(0,1) and point (0.25,0.25): A=1 and s=t=0.25, so the point
			// is inside. When A=0 the weights become infinite or NaN, and every comparison returns
			// false.
			float s = (point.X * (p3.Y - p1.Y) + point.Y * (p1.X - p3.X) - p1.X * p3.Y + p1.Y * p3.X) / A;
			float t = (point.X * (p2.Y - p1.Y) + point.Y * (p1.X - p2.X) - p1.X * p2.Y + p1.Y * p2.X) / -A;

			float u = s + t;
			return 0 <= s && s <= 1 && 0 <= t && t <= 1 && u <= 1;
		}
		
		public static bool Contains(Vector2[] points, Vector2 point)
		{
			// Null and any count other than three throw; Arrowhead.GetPath returns exactly three
			// corners.
			if (points == null || points.Length != 3) throw new ArgumentException("points is not a triangle");

			return Contains(points[0], points[1], points[2], point);
		}
	}
}
