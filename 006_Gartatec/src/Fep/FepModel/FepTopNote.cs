using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel
{
	/// <summary>
	/// The top-level note of the Fep model (FepShapeFactory.CreateTopNote).
	/// </summary>
	[Xmlable("FepTopNote", IsUnique = true)]
	internal class FepTopNote : TopNote
	{
		protected FepTopNote() { }

		public FepTopNote(Point2d notePos, Point2d labelPos, string label)
			: base(notePos, labelPos, label) { }
	}
}
