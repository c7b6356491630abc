/*
 * Draws the triangle-measuring state: a dashed guide from the reference point to the newest point,
 * markers on the reference point and on the points GetAvailablePoints returns, and the guide's
 * length. Each step adjusts the inherited Paint before using it.
 */
using System;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing
{
    public class TriangleStateDrawer : MeasureStateDrawer
    {
        protected override void DoDraw(MeasureState state, Canvas canvas, Coordinate coordinate, float width, float height)
        {
            DrawTriangleState(state as NewTriangleState, canvas, coordinate);
        }

        private void DrawTriangleState(NewTriangleState triangleState, Canvas canvas, Coordinate coordinate)
        {
            // A triangle guide needs the measurer to hold at least three points.
            if (triangleState.Measurer.Count <= 2)
            {
                return;
            }

            // The live cursor point is preferred; without one, the guide ends at the last fixed
            // point.
            if (triangleState.Measurer.CurrentPoint.HasValue)
            {
                DrawTriangleState(triangleState, canvas, coordinate, triangleState.Measurer.CurrentPoint.Value);
            }
            else
            {
                DrawTriangleState(triangleState, canvas, coordinate, triangleState.Measurer.GetLastPoint().Value);
            }
        }

        private void DrawTriangleState(NewTriangleState triangleState, Canvas canvas, Coordinate coordinate, Point2d lastPoint)
        {
            if (!triangleState.IsValid)
            {
                return;
            }

            // IsValid must guarantee a reference point, since it is read without a check.
            var referencePoint = triangleState.ReferencePoint.Value;
            var logicalReferencePoint = coordinate.LogicalToDevice(referencePoint);

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            Paint.Color = Color.Orange;
            Paint.SetPathEffect(DrawScheme.Dash10_10);
            DrawHelper.DrawLineByPath(canvas, referencePoint, lastPoint, coordinate, Paint);
            // Clearing the path effect keeps the dash from carrying over to the circles and text
            // drawn with the same paint.
            Paint.SetPathEffect(null);

            // The reference point gets a radius-16 blue circle; the available points below use
            // NewTriangleState.PointSize in gray.
            DrawHelper.DrawCircle(canvas, logicalReferencePoint, 16, Paint, Color.DeepSkyBlue, Color.Black);

            DrawAvailableReferencePoint(canvas, Paint, coordinate, triangleState);

            Paint.SetStyle(Paint.Style.Fill);
            Paint.Color = Color.Black;
            Paint.TextSize = DrawerManager.GetDimensionTextSize();
            DrawerManager.DrawScheme.SetDimensionPaint(Paint, coordinate);
            // The dimension labels the distance between the reference point and the guide's end.
            DrawHelper.DrawDimension(canvas, coordinate, referencePoint, lastPoint, Paint);
        }

        private void DrawAvailableReferencePoint(Canvas canvas, Paint paint, Coordinate coordinate, NewTriangleState triangleState)
        {
            var points = triangleState.GetAvailablePoints();
            foreach (var availablePoint in points)
            {
                DrawHelper.DrawCircle(canvas, coordinate.LogicalToDevice(availablePoint), NewTriangleState.PointSize, paint, Color.Gray, Color.Black);
            }
        }
    }
}
