/*
 * Registers a TopMarkup subclass under the unique XML name FepTopMarkup, with an empty constructor
 * and one that passes the point list on.
 */
using System.Collections.Generic;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Fep;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("FepTopMarkup", IsUnique = true)]
	internal class FepTopMarkup : TopMarkup
	{
		public FepTopMarkup() { }

		public FepTopMarkup(IList<Point2d> pts)
			: base(pts) { }
	}
}
