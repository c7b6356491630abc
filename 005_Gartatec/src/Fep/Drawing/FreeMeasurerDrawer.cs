/*
 * Draws a free-drawn room outline by reusing the polygon measurer drawing and adding doors and
 * missing walls. A static extension method lazily creates one shared FreeMeasurerDrawer, so its
 * Paint is reused on every call. The base Draw calls this class's overrides: the last-point marker
 * moves to a door being placed, sides flagged as missing become dashed, and each wall dimension is
 * split around the doors on it. Doors are painted after all sides.
 */
using System;
using System.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using ArgumentNullException = System.ArgumentNullException;
using Rect = Android.Graphics.Rect;

namespace Gartatec.Fep.Drawing
{
    public static class FreeDrawMeasuerDrawing
    {
        private static FreeMeasurerDrawer drawer;

        public static void Draw(this FreeDrawMeasurer measurer, Canvas canvas,
            Coordinate coordinate, float width, float height)
        {
            // Created on first use and kept afterwards; this cache is separate from the one
            // PolygonMeasurerDrawing keeps.
            if (drawer == null)
            {
                drawer = new FreeMeasurerDrawer();
            }

            drawer.Draw(measurer, canvas, coordinate, width, height);
        }
    }

    public class FreeMeasurerDrawer : PolygonMeasurerDrawer
    {
        public override void Draw(PolygonMeasurer measurer, Canvas canvas, Coordinate coordinate,
           float width, float height)
        {
            base.Draw(measurer, canvas, coordinate, width, height);
            DrawDoors(measurer as FreeDrawMeasurer, canvas, coordinate);
        }

        protected override void DrawLastPoint(PolygonMeasurer measurer, Canvas canvas, Coordinate coordinate)
        {
            FreeDrawMeasurer freeDrawMeasurer = (measurer as FreeDrawMeasurer);
            // While a door is being placed, the marker goes on the door's P3 instead of the
            // polygon's last point. The measurer must be a FreeDrawMeasurer, because the as-cast
            // result is dereferenced.
            if (freeDrawMeasurer.DoorState.IsCurrent)
            {
                var door = freeDrawMeasurer.DoorState.Door;
                DrawLastPoint(measurer, canvas, coordinate, door.P3, Paint);
            }
            else
            {
                base.DrawLastPoint(measurer, canvas, coordinate);
            }
        }

        private void DrawDoors(FreeDrawMeasurer measurer, Canvas canvas, Coordinate coordinate)
        {
            foreach (var door in measurer.Doors)
            {
                DoorStateDrawer.DrawDoor(door.P2, door.P3, canvas, coordinate, Paint);
            }
        }

        protected override void DrawLineWithDimension(PolygonMeasurer measurer, Canvas canvas, Coordinate coordinate, Point2d p1, Point2d p2, int index, Paint paint)
        {
            FreeDrawMeasurer drawMeasurer = measurer as FreeDrawMeasurer;
            // A side whose start point is a missing wall gets the blue missing-wall dash and skips
            // the minus-state rule below. Its dimension is drawn in both cases.
            if (drawMeasurer.IsMissingWall(p1))
            {
                canvas.Save();
                DrawHelper.DrawDashLine(canvas, Paint, coordinate.LogicalToDevice(p1), coordinate.LogicalToDevice(p2), Color.Blue, 2, MissingWallStateDrawer.MissingWallDash);
                canvas.Restore();
            }
            else if (!measurer.MinusState.Enabled || !measurer.IsLastSide(index))
            {
                DrawerManager.DrawScheme.SetDefaultPaint(paint);
                paint.Color = Color.Blue;
                DrawHelper.DrawLine(canvas, p1, p2, coordinate, paint);
            }
            DrawDimension(canvas, coordinate, drawMeasurer, p1, p2);
        }

        private void DrawDimension(Canvas canvas, Coordinate coordinate, FreeDrawMeasurer measuer, Point2d p1, Point2d p2)
        {
            // Doors on this side are sorted by the distance of their GetLeft(p1) end from p1, so
            // the pieces run in order from p1 toward p2.
            var doors = measuer.GetDoors(p1, p2).OrderBy(d => d.GetLeft(p1).Distance(p1)).ToArray();
            DrawerManager.DrawScheme.SetDimensionPaint(Paint, coordinate);
            if (doors.Length == 0)
            {
                DrawHelper.DrawDimension(canvas, coordinate, p1, p2, Paint);
            }
            else
            {
                // Dimensions cover only the wall pieces between openings. With two doors, index 0
                // draws p1 to door 0's left end and door 0's right end to door 1's left end. Index
                // 1 draws door 1's right end to p2. A single door gets both outer pieces in one
                // pass.
                for (int index = 0; index < doors.Length; index++)
                {
                    if (index == 0)
                    {
                        DrawHelper.DrawDimension(canvas, coordinate, p1, doors[index].GetLeft(p1), Paint);
                    }

                    if (index == doors.Length - 1)
                    {
                        DrawHelper.DrawDimension(canvas, coordinate, doors[index].GetRight(p1), p2, Paint);
                    }

                    if (index != doors.Length - 1)
                    {
                        DrawHelper.DrawDimension(canvas, coordinate, doors[index].GetRight(p1),
                            doors[index + 1].GetLeft(p1), Paint);
                    }
                }
            }
        }
    }
}
