/*
 * Shared area base of stair steps and units: tread, rise, left and right lines, set together
 * through UpdatePoly.
 */
using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Fep.Model
{
	public interface IStairPoly : IAreaShape
	{
		IStairLine TreadLine { get; }
		IStairLine RiseLine { get; }
		IList<IStairLine> LeftLines { get; }
		IList<IStairLine> RightLines { get; }
		bool UpdatePoly(Polygon2dObj poly, Line2dObj treadLine, Line2dObj riseLine);
	}
}
