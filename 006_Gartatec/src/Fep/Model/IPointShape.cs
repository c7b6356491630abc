using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of model point shape
	/// </summary>
	public interface IPointShape : IShape
	{
		/// <summary>
		/// The shape's position as one 2D point, read-only through this interface.
		/// </summary>
		Point2d PointPos { get; }
	}

}
