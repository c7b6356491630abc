/*
 * Ties a Note subclass to the unique XML name FepLocNote and to IFepNote; the public constructor
 * hands note position, label position and label text unchanged to Note.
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
	[Xmlable("FepLocNote", IsUnique = true)]
	internal class FepNote : Note, IFepNote
	{
		protected FepNote() { }

		public FepNote(Point2d notePos, Point2d labelPos, string label)
			: base(notePos, labelPos, label) { }
	}
}
