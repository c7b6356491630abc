using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of trackable
	/// </summary>
	public interface ITrackableShape : IShape
	{
		/// <summary>
		/// Shared by layers, prisms, top-level shapes, walls and wall units.
		/// </summary>
		string ShapeId { get; set; }
	}
}
