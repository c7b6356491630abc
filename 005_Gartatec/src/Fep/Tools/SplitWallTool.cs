/*
 * Splits one wall of a room's floor outline at a point the user picks by dragging or by typing a
 * length. Pan snaps the finger to the floor's edges and, when the gesture ends on an edge, keeps
 * that edge and the snapped point. Draw shows the live crosshair and the two part-lengths while
 * dragging, then the kept split point with the measured side highlighted. InputLength moves the
 * split point along the kept edge from the chosen end. DoneTool then splits the matching floor
 * line.
 */
using Android.Graphics;
using Gartatec.Commands;
using Gartatec.Droid.App;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.ValvoLio.Setting;
using System;
using System.Linq;

namespace Gartatec.Fep.Tools
{
    /// <summary>
    /// Tool for splitting a floor wall at a chosen point.
    /// </summary>
    public class SplitWallTool : DiscreteTool
    {
        /// <summary>
        /// One inch for inch or foot units, otherwise the length given by FromMDmCm(0, 0, 1).
        /// </summary>
        double _miniLength;

        IFepRoom _room;
        /// <summary>
        /// Edge and point fixed when a pan ends while snapped; an unsnapped pan end keeps the
        /// previous values.
        /// </summary>
        Line2dObj _alignLine;
        Point2d? _splitPoint;
        Point2d? _currentPoint;
        SnapToLineRule _snapToRoomsSideRule = new SnapToLineRule();

        OptionBarItem _barDistoItem;
        ToggleOptionBarItem _barKeypadItem;
        OptionBarItem _barMeasureDirection;
        Paint _bluePaint;

        public SplitWallTool(ToolManager toolManager) : base(toolManager)
        {
            _bluePaint = new Paint();
            switch (Setting.LengthUnit)
            {
                case Gartatec.Dimensions.Units.INCHES:
                case Gartatec.Dimensions.Units.FEET:
                    _miniLength = Gartatec.Dimensions.Length.FromInches(1).Value;
                    break;
                default:
                    _miniLength = Gartatec.Dimensions.Length.FromMDmCm(0, 0, 1).Value;
                    break;

            }
        }

        protected override void CreateBarItems()
        {
            _barDistoItem = OptionBarHelper.CreateDisto();
            _barDistoItem.Clicked += (a, b) =>
            {
                StartDistanceMeterActivity();
            };
            _barKeypadItem = OptionBarHelper.CreateKeypad();
            _barKeypadItem.Clicked += (a, b) =>
            {
                ToggleKeyboard();
            };
            _barMeasureDirection = OptionBarHelper.CreateMeasureDirection();
            // Only a redraw is needed because Draw and InputLength read IsSelected directly.
            _barMeasureDirection.Clicked += (a, b) =>
            {
                RefreshToolView();
            };
        }

        protected override void SetupBarItems()
        {
            OptionBarItems = new OptionBarItem[]
            {
                _barDistoItem,
                _barKeypadItem,
                _barMeasureDirection
            };
        }

        protected override void InitializeBarItems()
        {
            base.InitializeBarItems();

            // Each use starts measuring from the edge's From end.
            _barMeasureDirection.IsSelected = false;
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);

            if (args.Length > 0)
            {
                _room = args[0] as IFepRoom;

                _snapToRoomsSideRule.Coordinate = Coordinate;
                // Snapping uses the floor outline's edges, whose order DoneTool relies on to find
                // the matching floor line.
                _snapToRoomsSideRule.Lines = _room.Floor.GeoRegion.Lines;
            }
            Paint.Reset();
            Paint.StrokeWidth = 2;
            Paint.SetStyle(Paint.Style.Stroke);
            Paint.SetPathEffect(DrawScheme.Dash10_10);
        }

        private void SetDefaultBluePaint()
        {
            _bluePaint.Reset();
            _bluePaint.Color = Color.Blue;
            _bluePaint.StrokeWidth = 1;
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);

            // The live point is snapped on every pan event, including the final one.
            _currentPoint = _snapToRoomsSideRule.Align(GetOffsetedPoint(gestureRecognizer.MotionEvent));
            if (gestureRecognizer.IsDone)
            {
                if (_snapToRoomsSideRule.IsAligned)
                {
                    _alignLine = _snapToRoomsSideRule.AlignedLine;
                    _splitPoint = new Point2d(_currentPoint.Value.X, _currentPoint.Value.Y);
                }
                // Clearing the live point after a finished gesture switches Draw to the kept split
                // point.
                _snapToRoomsSideRule.Reset();
                _currentPoint = null;
            }
            RefreshToolView();
        }

        public override void Finish()
        {
            base.Finish();

            DoneTool();

            _snapToRoomsSideRule.Reset();
            _currentPoint = null;
            _splitPoint = null;
            _alignLine = null;
        }

        public override void DoneTool()
        {
            var lines = _room.Floor.GeoRegion.Lines;

            if (_alignLine != null)
            {
                // The edge's index in the outline picks the floor line at the same position, so
                // both sequences must stay in the same order.
                var index = lines.IndexOf(_alignLine);

                ShapeCmds.SplitFloorLine(_room.Floor.FloorLines.ElementAt(index), _splitPoint.Value);
            }

            base.DoneTool();
        }

        public override void Draw(Canvas canvas)
        {
            //绘制当前圆点
            Paint.Reset();
            Paint.SetStyle(Paint.Style.Fill);
            Paint.Color = Color.Blue;
            // The live-drag branch takes priority over showing a kept split point.
            if (_currentPoint != null && _currentPoint.HasValue)
            {
                var eventPos = _currentPoint.Value;
                var devicePos = LogicalToDevice(eventPos);
                canvas.Save();
                DrawHelper.DrawCircle(canvas, devicePos, 12, Paint);
                if (_snapToRoomsSideRule.IsAligned)
                {
                    SetDefaultBluePaint();
                    // Shows the two parts the live point would split the snapped edge into, From
                    // to point and point to To.
                    MeasurementDrawer.DrawSingleDimensionWithArrow(canvas, Coordinate,
                        _snapToRoomsSideRule.AlignedLine.From, _currentPoint.Value, _bluePaint);

                    SetDefaultBluePaint();
                    MeasurementDrawer.DrawSingleDimensionWithArrow(canvas, Coordinate,
                        _currentPoint.Value, _snapToRoomsSideRule.AlignedLine.To, _bluePaint);
                }

                canvas.Restore();

                // A crosshair across the whole view marks the touch position.
                PathExtension.CreateCrosshairPath(ReusePath, (float)devicePos.X, (float)devicePos.Y, View.Width, View.Height);

                //绘制十字架
                DrawerManager.DrawScheme.SetCrosshairPaint(Paint);

                canvas.DrawPath(ReusePath, Paint);


            }
            else if (_alignLine != null)
            {
                canvas.Save();
                DrawHelper.DrawCircle(canvas, LogicalToDevice(_splitPoint.Value), 12, Paint);
                //绘制墙的尺寸
                DrawerManager.DrawScheme.SetDefaultPaint(Paint);
                // The blue dimension is the side a typed length measures: From to split point by
                // default, split point to To when the direction toggle is selected.
                Paint.Color = _barMeasureDirection.IsSelected ? Color.DarkGray : Color.Blue;
                MeasurementDrawer.DrawSingleDimensionWithArrow(canvas, Coordinate, _alignLine.From, _splitPoint.Value, Paint);

                //绘制到另一边的距离
                DrawerManager.DrawScheme.SetDefaultPaint(Paint);
                Paint.Color = _barMeasureDirection.IsSelected ? Color.Blue : Color.DarkGray;
                MeasurementDrawer.DrawSingleDimensionWithArrow(canvas, Coordinate, _splitPoint.Value, _alignLine.To, Paint);

                canvas.Restore();
            }
        }



        public override void InputLength(double length)
        {
            if (_alignLine != null)
            {
                // Zero shows a toast and lengths longer than the edge are ignored, so the split
                // point stays on the edge.
                if (length == 0)
                {
                    NotificationHelper.ShowToast("GreaterThanZero");
                    return;
                }
                else if (length > _alignLine.Length)
                {
                    return;
                }

                // For From (0, 0), To (10, 0) and length 3, v becomes (-3, 0); the default gives
                // (3, 0) measured from From and the toggled direction gives (7, 0) measured from
                // To.
                var v = _alignLine.From - _alignLine.To;
                v.SetLength(length);
                Point2d pt;
                if (_barMeasureDirection.IsSelected)
                {
                    pt = _alignLine.To + v;

                }
                else
                {
                    pt = _alignLine.From - v;
                }
                // The new split point is set through CommandContainer.Execute with the new value,
                // the old value and a setter.
                CommandContainer.Execute(pt, _splitPoint, p => { _splitPoint = p; });
                RefreshToolView();
            }
        }
    }
}
