/*
 * Hit-tests and bounds FloatingShape wrappers by moving between outer coordinates and the wrapped
 * shape's own coordinates. Contains and HitTest invert the placement matrix and map the query
 * point back into shape space before delegating. GetBounds maps the wrapped shape's bounds forward
 * through the matrix. The protected virtual hooks let a subclass change how the wrapped shape
 * itself is tested.
 */
using System;
using System.Linq;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Modeling
{
	public class FloatingShapeExtender : ShapeExtender
	{
		public override bool Contains(IShape shape, Coordinate coordinate, Point2d point, double tolerence)
		{
			FloatingShape floatingShape = shape as FloatingShape;

			// The placement carries shape space into outer space, so its inverse carries the query
			// point back onto the unplaced shape.
			Matrix2d matrix2d = new Matrix2d(floatingShape.Transform);

			// обратная матрица

			matrix2d.Invert();

			Point2d p = point;

			// получить координату над shape

			matrix2d.Transform(ref p);

			return this.ShapeContains(floatingShape, coordinate, p);
		}

		protected virtual bool ShapeContains(FloatingShape floatingShape, Coordinate coordinate, Point2d point)
		{
			return floatingShape.Shape.Contains(coordinate, point, 0d);
		}

		public override IShape HitTest(IShape shape, Coordinate coordinate, Point2d point, Func<IShape, bool> predicate, double tolerence = 0.0d)
		{
			FloatingShape floatingShape = shape as FloatingShape;

			Matrix2d matrix2d = new Matrix2d(floatingShape.Transform);

			// обратная матрица

			matrix2d.Invert();

			Point2d p = point;

			// получить координату над shape

			matrix2d.Transform(ref p);

			IShape hitted = this.ShapeHitTest(floatingShape, coordinate, p, predicate, tolerence);

			if (hitted != null)
			{
				// A hit on the wrapped shape returns the wrapper itself; a hit on a child is
				// rewrapped with the same Transform so the caller still sees it at the placed
				// position.
				if (hitted == floatingShape.Shape)
					return floatingShape;
				return new FloatingShape(hitted, floatingShape.Transform);
			}

			return null;
		}

		protected virtual IShape ShapeHitTest(FloatingShape floatingShape, Coordinate coordinate, Point2d point, Func<IShape, bool> predicate, double tolerence = 0.0d)
		{
			return floatingShape.Shape.HitTest(coordinate, point, predicate, tolerence);
		}

		public override Rect2d GetBounds(IShape shape, Coordinate coordinate)
		{
			FloatingShape floatingShape = shape as FloatingShape;

			Rect2d bound = floatingShape.Shape.GetBounds(coordinate);

			Matrix2d matrix = new Matrix2d(floatingShape.Transform);

			Point2d topLeft = bound.TopLeft;
			Point2d bottomRight = bound.BottomRight;
			matrix.Transform(ref topLeft);
			matrix.Transform(ref bottomRight);

			return new Rect2d(topLeft, bottomRight);
		}
	}
}
