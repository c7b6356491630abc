/*
 * Border line of a wall layer, with a width, a flag fixing that width, and a polygon region set
 * through UpdateBorderRgn.
 */
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using System.ComponentModel;

namespace Gartatec.Fep.Model
{
	public interface IWallLayerBorder : IFrameLine, ILineShape, IXmlable, INotifyPropertyChanged
	{
		bool IsWallbaseLayerBorder { get; }
		double BorderWidth { get; set; }
		bool WidthFixed { get; set; }
		Polygon2dObj GeoBorderRegion { get; }
		void UpdateBorderRgn(Polygon2dObj rgn);
	}
}
