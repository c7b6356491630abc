/*
 * Moves a middle vertex for shapes that sit inside an elevation. Draw applies the elevation matrix
 * to the canvas so the guides, dimensions and touch marker line up with the elevated shape. It
 * draws them only after a cross point has moved off the origin.
 */
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Handles;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class MoveElevationMiddleVertexTool : MoveMiddleVertexTool
    {
        public MoveElevationMiddleVertexTool(ToolManager toolManager) : base(toolManager)
        {
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            var ele = Gartatec.Fep.Model.Shape.GetParentShape<IElevation>(_handle.Shape);
            Matrix matrix = ele == null ? null: ele.GetElevationMatrix(Coordinate);

            canvas.Save();
            if (matrix != null)
                canvas.Concat(matrix);

            if (_cross1 != new Point2d(0d, 0d) || _cross2 != new Point2d(0d, 0d))
            {
                CustomDraw(canvas, _pt0, _pt3);
            }

            canvas.Restore();
        }
    }
}
