/*
 * View that draws a single tile unit's polygon, outlined in black and filled with the tile's
 * display colour, scaled and centred to fit inside the view with Margin pixels clear on each side.
 * A fresh coordinate is computed on every OnDraw from the polygon's bounding rectangle and the
 * current view size. Setting TileUnit triggers a redraw.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Drawing;
using Gartatec.GeometryLib;
using Gartatec.Production;
using System;

namespace Gartatec.Fep.Views
{
    public class TileUnitView : View
    {
        ITileUnit _tileUnit = null;
        public ITileUnit TileUnit
        {
            get
            {
                return _tileUnit;
            }
            set
            {
                _tileUnit = value;
                Invalidate();
            }
        }

        public int Margin { get; set; } = 4;
        Paint _paint;

        public TileUnitView(Context context) : base(context)
        {
            Initialize();
        }

        public TileUnitView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public TileUnitView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public TileUnitView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        void Initialize()
        {
            _paint = new Paint();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            if (_tileUnit == null)
                return;

            Polygon2d polygon = _tileUnit.TileUnitPolygon;

            Color fillColor = _tileUnit.Tile.DisplayColor.ToColor();
            Coordinate coordinate = GetPolygonCoordinate(polygon, Width, Height, Margin);
            DrawHelper.DrawPolygon(canvas, polygon, coordinate, Color.Black, fillColor, _paint);
        }

        /// <summary>
        /// Fits in two passes: bounds measured with a default coordinate set the scale, then bounds
        /// measured again at that scale set the offset that centres the polygon. Example: view
        /// 100x60, margin 4, polygon 46x26 at default scale gives min(92/46, 52/26) = 2, so it is
        /// drawn at 92x52 with 4 px clear on every side.
        /// </summary>
        Coordinate GetPolygonCoordinate(Polygon2d polygon, int width, int height, float margin)
        {
            var coordinate = new Coordinate();
            Rect2d polygonRect = polygon.BoundingRect;
            var polyRec = coordinate.LogicalToDevice(polygonRect).ToRect();
            var scaleVal = (float)Math.Min((width - margin * 2) / polyRec.Width(), (height - margin * 2) / polyRec.Height());
            coordinate.Scale = scaleVal;
            polyRec = coordinate.LogicalToDevice(polygonRect).ToRect();

            // Spare width and height after the margins are split evenly, so the polygon is
            // centred; the negative Left and Top move its scaled corner to the margin first.
            coordinate.Offset = new Point2d(-polyRec.Left + margin + (width - polyRec.Width() - 2 * margin) / 2
                , -polyRec.Top + margin + (height - polyRec.Height() - 2 * margin) / 2);

            return coordinate;
        }
    }
}
