using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of model top-level shape, not only the room, but all other top-level shapes, such as tables, notes, arrows, etc..
	/// </summary>
	public interface ITopLevelShape : ILabelShape, IShape, ITextShape, ITrackableShape
	{
		/// <summary>
		/// Gets whether this shape can have phase or not. A room can have phase, but a wall unit can't.
		/// </summary>
		bool IsPhaseable { get; }
		/// <summary>
		/// Gets or sets name of phase which contains current shape.
		/// </summary>
		string Phase { get; set; }

		/// <summary>
		/// Gets or sets duplication at model layer, 0 means single, positive numbers mean multi-histories (usually scanned instead of created). 
		/// </summary>
		int Duplication { get; set; }

		/// <summary>
		/// Gets or sets whether this shape is active or not. Model may have multi-histories at the same phase and similar location.
		/// </summary>
		bool IsActive { get; set; }

		/// <summary>
		/// Transform current shape with a matrix.
		/// </summary>
		/// <param name="matrix">parameter that is used
		/// to transform current shape.</param>
		void Transform(Matrix2d matrix);

		/// <summary>
		/// Rotate current shape.
		/// </summary>
		/// <param name="angle">parameter that is used
		/// to appoint a rotation angle.</param>
		void Rotate(Angle angle);

		/// <summary>
		/// Rotate current shape.
		/// </summary>
		/// <param name="center">parameter that is used
		/// to appoint a rotation function center.</param>
		/// <param name="angle">parameter that is used
		/// to appoint a rotation angle from <code>center</code>.</param>
		void RotateAt(Point2d center, Angle angle);

		/// <summary>
		/// Offsets current shape.
		/// </summary>
		/// <param name="v">parameter that is used
		/// to appoint offset distance.</param>
		void Offset(Vector2d v);
	}

}
