using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Wall section interface
	/// </summary>
	public interface IWallSection : IAreaShape
	{
		/// <summary>
		/// Gets or sets the thickness of the wall section.
		/// </summary>
		double Thickness { get; set; }

		/// <summary>
		/// Gets floor line which has this wall section.
		/// </summary>
		IFloorLine FloorLine { get; }

		/// <summary>
		/// Update position of wall section.
		/// </summary>
		/// <param name="poly"></param>
		void Update(Polygon2dObj poly);
	}
}
