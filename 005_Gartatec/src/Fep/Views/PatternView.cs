/*
 * View that covers its whole area with a repeating tile pattern. On each Draw it picks a scale:
 * the one set through Scale, or, when that is null, one fitted to the pattern's bounding
 * rectangle. It converts the four view corners to logical coordinates at that scale and builds a
 * polygon from them. It then hands the polygon, the pattern and the logical top-left point to
 * TilePatternDrawing.DrawTilePattern. The coordinate, point list, polygon and paint are reused
 * across draws, and setting TilePattern or Scale triggers a redraw.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Drawing;
using Gartatec.GeometryLib;
using Gartatec.ValvoLio.Drawing;
using Gartatec.Production;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Views
{
    public class PatternView : View
    {
        ITilePattern _tilePattern = null;
        public ITilePattern TilePattern
        {
            get
            {
                return _tilePattern;
            }
            set
            {
                _tilePattern = value;
                Invalidate();
            }
        }
        float? _scale = null;
        public float? Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Device top-left corner of the view, converted on each draw into the logical point the
        /// pattern starts from.
        /// </summary>
        Point2d _originalPoint = new Point2d(0.0d, 0.0d);
        Coordinate _coordinate = new Coordinate();

        System.Collections.Generic.List<Gartatec.GeometryLib.Point2d> _logicalPointsList = new System.Collections.Generic.List<Gartatec.GeometryLib.Point2d>();
        Polygon2d _polygon2d = new Polygon2d();
        Paint _paint = new Paint();

        public PatternView(Context context) : base(context)
        {
        }

        public PatternView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PatternView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public PatternView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            if (_tilePattern == null)
                return;

            Point2d topRightPoint = new Point2d(Width, 0);
            Point2d bottomRightPoint = new Point2d(Width, Height);
            Point2d bottomLeftPoint = new Point2d(0, Height);

            Point2d originalPoint;
            Point2d topRight;
            Point2d bottomRight;
            Point2d bottomLeft;
            if (_scale == null)
            {
                var patternRectangle = _tilePattern.PatternPolygon.BoundingRect;

                _coordinate.Scale = 1f;

                var patternRectangleDevice = _coordinate.LogicalToDevice(patternRectangle);

                // The fitted scale makes one pattern's scale-1 device size times pixelsPerUnit
                // fill the limiting side of the view, so that side shows pixelsPerUnit repeats.
                // Example: Dip2Px returns 2, so 6 per unit; a 10x5 pattern in a 300x150 view gives
                // min(300/60, 150/30) = 5.
                int pixelsPerUnit = DeviceUtil.Dip2Px(Context, 1) * 3;
                double width = patternRectangleDevice.Width * pixelsPerUnit;
                double height = patternRectangleDevice.Height * pixelsPerUnit;
                float scaleVal = (float)Math.Min(Width / width, Height / height);
                _coordinate.Scale = scaleVal;
            }
            else
            {
                _coordinate.Scale = _scale.GetValueOrDefault();
            }
            // The corners are converted in the order top-left, top-right, bottom-right,
            // bottom-left, which is the vertex order of the polygon built below.
            originalPoint = _coordinate.DeviceToLogical(_originalPoint);
            topRight = _coordinate.DeviceToLogical(topRightPoint);
            bottomRight = _coordinate.DeviceToLogical(bottomRightPoint);
            bottomLeft = _coordinate.DeviceToLogical(bottomLeftPoint);

            _logicalPointsList.Clear();
            _logicalPointsList.Add(originalPoint);
            _logicalPointsList.Add(topRight);
            _logicalPointsList.Add(bottomRight);
            _logicalPointsList.Add(bottomLeft);
            _polygon2d.Clear();
            _polygon2d.Create(_logicalPointsList, true);
            TilePatternDrawing.DrawTilePattern(canvas, _polygon2d, _tilePattern, originalPoint, 0, _coordinate, _paint);
        }
    }
}
