/*
 * Defines a frame line that implements ISeamLine and is registered for XML under the name
 * SeamLine; its constructors pass endpoints or an existing line straight to FrameLine, and its
 * only override reports the shape type as Extended.
 */
using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;

namespace Gartatec.Fep.FepModel
{
    #region SeamLine class.

    /// <summary>
    /// Seam Line.
    /// </summary>
    [Xmlable("SeamLine", IsUnique = false, OnlyRefByOwner = true)]
    class SeamLine : FrameLine, ISeamLine
    {
        #region Constructors

        public SeamLine()
        {
        }

        public SeamLine(Point2d ptFrom, Point2d ptTo)
            : base(ptFrom, ptTo)
        {
        }

        public SeamLine(Line2dAbs rhs)
            : base(rhs)
        {
        }

        #endregion

        public override ShapeType ShapeType
        {
            // Every seam line reports Extended, whatever its geometry.
            get { return ShapeType.Extended; }
        }
    }

    #endregion
}
