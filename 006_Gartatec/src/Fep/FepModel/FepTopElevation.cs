/*
 * Ties a TopElevation subclass to the unique XML name FepTopElevation and to IFepTopLevelShape;
 * the public constructor hands the polygon, height and copyLineData flag unchanged to
 * TopElevation.
 */
using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Fep;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("FepTopElevation", IsUnique = true)]
	internal class FepTopElevation : TopElevation, IFepTopLevelShape
	{
		protected FepTopElevation() { }

		public FepTopElevation(Polygon2dObj rhs, double height, bool copyLineData)
			: base(rhs, height, copyLineData) { }
	}
}
