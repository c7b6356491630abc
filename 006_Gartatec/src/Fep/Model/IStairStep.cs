using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of step of stair unit.
	/// </summary>
	public interface IStairStep : IStairPoly
	{
		/// <summary>
		/// Gets whethr this is a extra top rise step or not.
		/// </summary>
		bool IsExtraTopRise { get; set; }
	}
}
