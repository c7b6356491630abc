using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Markup markupType.
	/// </summary>
	public enum MarkupType
	{
		/// <summary>
		/// Line markupType.
		/// </summary>
		Line = 0,
		/// <summary>
		/// Arrow markupType, that is, arrow at end of line.
		/// </summary>
		Arrow = 1,
		/// <summary>
		/// Oval markupType, often used as closed cycle.
		/// </summary>
		Oval = 2,
		/// <summary>
		/// Polygon markupType, often used to indicate a region.
		/// </summary>
		Polygon = 3,
		/// <summary>
		/// Clouds markupType, often used to revision history.
		/// </summary>
		Cloud = 4,
		/// <summary>
		/// Symbol markupType, such as service door, heater, valve, etc..
		/// </summary>
		Symbol = 5,
	}

	/// <summary>
	/// Interface of markup object, such as symbol, clouds, ovals, polygons, etc..
	/// </summary>
	public interface IMarkup : IMark, ISymbolVectorShape
	{
		/// <summary>
		/// Gets or sets markup type of <i>this</i>
		/// </summary>
		MarkupType MarkupType { get; set; }

		/// <summary>
		/// Gets or sets symbol of <i>this</i>
		/// </summary>
		IconSymbol Symbol { get; set; }
	}

}
