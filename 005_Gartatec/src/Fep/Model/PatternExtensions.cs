/*
 * Renders a tile pattern into a bitmap. It picks a scale, builds a logical polygon covering the
 * whole bitmap, and draws the pattern clipped to that polygon.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.ValvoLio.Drawing;
using Gartatec.Production;

namespace Gartatec.Fep.Model
{
    public static class PatternExtensions
    {
        public static Bitmap CreateBitmap(this ITilePattern tilePattern, Paint paint, int width, int height,
            float? scale = null)
        {
            var coordinate = new Coordinate();

            // Without an explicit scale, three repeats of the pattern's bounding box are fitted
            // into the bitmap. For example, a 50×40 device box in a 300×240 bitmap gives dw = 150
            // and dh = 120, so the scale is min(2, 2) = 2.
            if (!scale.HasValue)
            {
                var rect = tilePattern.PatternPolygon.BoundingRect;
                var drect = coordinate.LogicalToDevice(rect);
                int cnt = 3;
                double dw = drect.Width * cnt, dh = drect.Height * cnt;
                coordinate.Scale = (float)Math.Min(width / dw, height / dh);
            }
            else
            {
                coordinate.Scale = scale.Value;
            }

            var pt1 = new Point2d(0, 0);
            var pt2 = new Point2d(width, 0);
            var pt3 = new Point2d(width, height);
            var pt4 = new Point2d(0, height);
            // The four bitmap corners are mapped to logical space; p4, the device origin, also
            // serves as the pattern's anchor point.
            var p4 = coordinate.DeviceToLogical(pt1);
            var p3 = coordinate.DeviceToLogical(pt2);
            var p2 = coordinate.DeviceToLogical(pt3);
            var p1 = coordinate.DeviceToLogical(pt4);
            
            var pts = new List<Point2d> { p4, p3, p2, p1 };
            var polygon = new Polygon2d();
            polygon.Create(pts, true);

            var bmp = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb4444);
            var canvas = new Android.Graphics.Canvas(bmp);

            TilePatternDrawing.DrawTilePattern(canvas, polygon, tilePattern, p4,
                0, coordinate, paint);

            return bmp;
        }
    }
}
