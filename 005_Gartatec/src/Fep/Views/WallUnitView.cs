/*
 * Draws the room that owns a wall unit with its dimensions hidden, then marks where the unit sits
 * along its wall. Two dimension labels with rulers are drawn parallel to the floor line and
 * shifted a few pixels off it, one from the floor line's start to the end of the unit's first
 * region line and one from that line's start to the floor line's end. WallUnit must be set before
 * drawing; setting it also sets Room from the unit's parent.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Gartatec.Dimensions;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.GeometryLib;
using View = Android.Views.View;

namespace Gartatec.Fep.Views
{
    public class WallUnitView : BaseRoomView
    {
        private IWallUnit _wallUnit;
        public IWallUnit WallUnit
        {
            get { return _wallUnit; }
            set
            {
                _wallUnit = value;
                // The as-cast leaves Room null when the parent is not an IRoom, and Draw then
                // draws nothing.
                Room = _wallUnit.Parent as IRoom;
            }
        }

        public WallUnitView(Context context) : base(context)
        {
        }

        public WallUnitView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
        public WallUnitView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public override void Draw(Canvas canvas)
        {
            if (Room == null) return;
            AdjustCoordinate();
            var viewOption = DrawerManager.ViewOption;
            // Dimensions are hidden only between the push and the pop, so the room is drawn
            // without its own dimension labels.
            viewOption.DimensionVisible = false;
            DrawerManager.PushViewOption(viewOption);
            Room.Draw(canvas, Coordinate, Paint, false);
            DrawerManager.PopViewOption();
            var line = WallUnit.FloorLine.GeoLine;
            // The reversed floor-line angle plus -90 degrees gives a perpendicular; vec is 4
            // device pixels, converted to a logical length, along it.
            var angle = new Angle(line.To, line.From) + new Angle(-Math.PI / 2);
            var vec = new Vector2d(Coordinate.DeviceToLogical(4), angle);
            var start = line.From + vec;
            var end = WallUnit.GeoRegion.Lines[0].To + vec;
            // left is the unit's Position and right the wall length minus Position minus Width,
            // e.g. a 300 wall with position 50 and width 80 gives left 50 and right 170.
            var left = new Length(WallUnit.Position);
            var right = new Length(WallUnit.FloorLine.GeoLine.Length) - new Length(WallUnit.Position) - new Length(WallUnit.Width);
            DrawerManager.DrawScheme.SetDimensionPaint(Paint, Coordinate);
            // FromLeft swaps which value labels which span: when true the first span shows right
            // and the second left.
            DrawHelper.DrawDimension(canvas, WallUnit.FromLeft ? right.ToString() : left.ToString(), Coordinate, start, end, Paint, topOnLine: true);

            var secondStart = WallUnit.GeoRegion.Lines[0].From + vec;
            var secondEnd = line.To + vec;
            DrawHelper.DrawDimension(canvas, WallUnit.FromLeft ? left.ToString() : right.ToString(), Coordinate, secondStart, secondEnd, Paint, topOnLine: true);
            // The default fill paint is set back before the rulers are drawn on both spans.
            DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);

            DrawHelper.DrawRuler(canvas, start, end, Coordinate, Paint);
            DrawHelper.DrawRuler(canvas, secondStart, secondEnd, Coordinate, Paint);
        }
    }
}
