using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of model window.
	/// </summary>
	public interface IWindow : IWallUnit
	{
		/// <summary>
		/// Altitude is the only member a window adds to a wall unit.
		/// </summary>
		double Altitude { get; set; }
	}

}
