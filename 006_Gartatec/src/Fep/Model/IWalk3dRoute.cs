using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using Gartatec.Measurement;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of walk 3d route.
	/// </summary>
	public interface IWalk3DRoute : IPolyLine, ITopLevelShape
	{
		/// <summary>
		/// Gets or sets whether thi iss a loop.
		/// </summary>
		bool IsLoop { get; set; }
		/// <summary>
		/// These route playback values are PrecisionDouble, unlike the plain double used for most
		/// measurements here.
		/// </summary>
		PrecisionDouble MoveSpeed { get; set; }
		PrecisionDouble RotateSpeed { get; set; }
		PrecisionDouble Altitude { get; set; }
		PrecisionDouble AngleofElevation { get; set; }
	}

}
