/*
 * Draws a linear dimension between two points: a ruler line, the measured length as text, and a
 * short tick across each end. DoDraw and the static DrawDimension share one path for normal
 * drawing. DoDrawSelected repeats the same steps with the selection paint and blue ticks.
 */
using Android.Graphics;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Measurement;

namespace Gartatec.Fep.Drawing
{
    public class DimensionDrawer : ShapeDrawer
    {
        protected override void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
            var annotation = shape as IDimensioning;
            DrawDimension(canvas, coordinate, Paint, annotation.From, annotation.To);
        }

        /// <summary>
        /// Each step restyles the shared paint through the draw scheme before it draws: fill for
        /// the ruler, dimension style for the text, and stroke for the ticks.
        /// </summary>
        public static void DrawDimension(Canvas canvas, Coordinate coordinate, Paint paint, 
            Point2d p1, Point2d p2)
        {
            DrawerManager.DrawScheme.SetDefaultFillPaint(paint);
            DrawHelper.DrawRuler(canvas, p1, p2, coordinate, paint);

            var dimension = Measure.LengthToString(p1.Distance(p2));
            DrawerManager.DrawScheme.SetDimensionPaint(paint, coordinate);
            DrawHelper.DrawDimension(canvas, dimension, coordinate, p1, p2, paint, true);

            // Tick direction comes from the vector p1−p2 turned a quarter turn and normalized,
            // which gives a unit perpendicular. Scaled to 6 device pixels converted to logical
            // units, each tick is 12 pixels long and centred on its endpoint at any zoom.
            var delta = p1 - p2;
            delta.TurnLeft();
            delta.Normalize();
            delta *= coordinate.DeviceToLogical(6);
            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint, null);
            DrawHelper.DrawLine(canvas, p1 + delta, p1 - delta, coordinate, paint);
            DrawHelper.DrawLine(canvas, p2 + delta, p2 - delta, coordinate, paint);
        }

        protected override void DoDrawSelected(Canvas canvas, IShape shape, LayerContext layerContext)
        {
            var annotation = shape as IDimensioning;
            var coordinate = layerContext.Coordinate;
            var p1 = annotation.From;
            var p2 = annotation.To;

            DrawerManager.DrawScheme.SetSelectedIAnnotationPaint(Paint);
            DrawHelper.DrawRuler(canvas, p1, p2, coordinate, Paint);

            var dimension = Measure.LengthToString(p1.Distance(p2));
            DrawerManager.DrawScheme.SetDimensionPaint(Paint, coordinate);
            DrawHelper.DrawDimension(canvas, dimension, coordinate, p1, p2, Paint, true);

            var delta = p1 - p2;
            delta.TurnLeft();
            delta.Normalize();
            delta *= coordinate.DeviceToLogical(6);

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint, null);
            // The colour is assigned after SetDefaultStrokePaint, so blue is the colour in effect
            // when the two ticks are drawn.
            Paint.Color = Android.Graphics.Color.Blue;
            DrawHelper.DrawLine(canvas, p1 + delta, p1 - delta, coordinate, Paint);
            DrawHelper.DrawLine(canvas, p2 + delta, p2 - delta, coordinate, Paint);
        }
    }
}
