using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of shape that has the symbol vector
	/// </summary>
	public interface ISymbolVectorShape : IShape
	{
		/// <summary>
		/// Comes paired with SymbolReflected. IMarkup gains both of them through
		/// ISymbolVectorShape.
		/// </summary>
		Vector2d SymbolVector { get; set; }
		bool SymbolReflected { get; set; }

	}

}
