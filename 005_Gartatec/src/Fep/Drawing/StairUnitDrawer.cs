/*
 * Draws a stair unit only while it is selected, and nothing in the normal pass. Each step's
 * GeoRegion is turned into a path in layer coordinates and drawn with the wall stroke paint,
 * recoloured to a fixed RGB colour with a 2-pixel stroke. Opacity is lowered when the parent
 * stairway is inactive.
 */
using Android.Graphics;
using Gartatec.Fep.Model;
using Gartatec.Dimensions;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Drawing
{
    public class StairUnitDrawer : ShapeDrawer
    {
        /// <summary>
        /// Left empty, so unselected stair units leave no mark.
        /// </summary>
        protected override void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
        }

        protected override void DoDrawSelected(Canvas canvas, IShape shape, LayerContext layerContext)
        {
            var coordinate = layerContext.Coordinate;

            // The shape is expected to be an IStairUnit; each of its steps is drawn in order.
            foreach (var step in (shape as IStairUnit).Steps)
            {
                DrawStairStep(step, canvas, coordinate, Paint);
            }
        }

        private void DrawStairStep(IStairStep stairStep, Canvas canvas, Coordinate coordinate, Paint paint)
        {
            // The scheme paint is applied first, then colour, alpha and width override it for each
            // step.
            DrawerManager.DrawScheme.SetWallStrokePaint(paint);
            Paint.Color = new Color(0xf0, 0xe6, 0x8c);
            paint.Alpha = StairWayActivateAlpha(stairStep);
            paint.StrokeWidth = 2;
            // ReusePath is passed in so one path object serves every step.
            var path = ShapeDrawHelper.CreatePath(stairStep.GeoRegion, coordinate, ReusePath);
            canvas.DrawPath(path, paint);
        }

        private static int StairWayActivateAlpha(IShape shape)
        {
            // A step with no parent stairway counts as active and gets the normal alpha.
            if (!(Model.Shape.GetParentShape<IStairway>(shape)?.IsActive ?? true))
            {
                return DrawerManager.DrawScheme.DeactivateAlpha;
            }

            return DrawerManager.DrawScheme.Alpha;
        }
    }
}
