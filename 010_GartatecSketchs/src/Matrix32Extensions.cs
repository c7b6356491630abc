/*
 * Helpers on System.Numerics Matrix3x2 for composing, inverting and applying 2D transforms.
 */
using System.Numerics;

namespace Gartatec.Sketchs
{
	public static class Matrix32Extensions
	{
		public static Matrix3x2 Translate(this Matrix3x2 matrix, Vector2 position)
		{
			// The new step is multiplied on the right, so under the row-vector convention of
			// System.Numerics it applies after the existing matrix.
			return matrix * Matrix3x2.CreateTranslation(position);
		}
		public static Matrix3x2 Rotate(this Matrix3x2 matrix, float radian)
		{
			return matrix * Matrix3x2.CreateRotation(radian);
		}

		public static Matrix3x2 CreateRotation(Vector2 unit)
		{
			// Sets M11=x, M12=-y, M21=y, M22=x. For unit (0,1) this maps (1,0) to (0,-1), which
			// turns the opposite way to Matrix3x2.CreateRotation for the same angle.
			return new Matrix3x2(unit.X, -unit.Y, unit.Y, unit.X, 0, 0);
		}

		public static Matrix3x2 Invert(this Matrix3x2 matrix)
		{
			Matrix3x2 inverted;
			Matrix3x2.Invert(matrix, out inverted);

			return inverted;
		}

		public static Vector2 TransformPoint(this Matrix3x2 matrix, Vector2 point)
		{
			return Vector2.Transform(point, matrix);
		}
		
		public static Rect TransformRect(this Matrix3x2 matrix, Rect rect)
		{
			var lt = matrix.TransformPoint(rect.LeftTop);
			var rt = matrix.TransformPoint(rect.RightTop);
			var rb = matrix.TransformPoint(rect.RightBottom);
			var lb = matrix.TransformPoint(rect.LeftBottom);

			// Returns the axis-aligned box around the four transformed corners, so a rotated
			// rectangle comes back larger than itself.
			return Rect.FromPoints(new[] { lt, rt, rb, lb});
		}


		public static Matrix3x2 CreateRotateAt(Vector2 center, float radian)
		{
			// Moves center to the origin, rotates there, then moves it back, so center stays
			// fixed.
			return
				Matrix3x2.CreateTranslation(-center) *
				Matrix3x2.CreateRotation(radian) *
				Matrix3x2.CreateTranslation(center);
		}

	}
}
