using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of model line shape.
	/// </summary>
	public interface ILineShape : IShape
	{
		/// <summary>
		/// Gets geometry line of this shape.
		/// </summary>
		Line2dObj GeoLine { get; }
	}

}
