/*
 * Lets the user place the two assistant points of an arc measurer over an existing polygon
 * measurer, then hands both points back to the tool it came from. Enter takes the polygon measurer
 * and the undo and redo menu items. Taps and pan starts attach nearby reference points and pick
 * which assistant point is active. Pan drags move an unmeasured assistant point through
 * CommandContainer, and lengths passed to InputLength place it by measurement. DoneTool returns
 * the two point positions, Cancel returns the menu items instead, and Leave empties the command
 * container.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Gartatec.Commands;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools {
    public class AddArcTool : DiscreteTool {
        /// <summary>
        /// Created once in the constructor and reused across every Enter; only its Points source is
        /// replaced each time.
        /// </summary>
        private ArcMeasurer _arcMeasurer;
        private PolygonMeasurer _measure;
        private OptionBarItem _barDistoItem;
        private ToggleOptionBarItem _barKeypadItem;
        private OptionBarItem _closeShapeItem;

        public AddArcTool(ToolManager toolManager) : base(toolManager) {
            _arcMeasurer = new ArcMeasurer();
        }

        protected override void CreateBarItems() {
            _barDistoItem = OptionBarHelper.CreateDisto();
            _barDistoItem.Clicked += (a, b) => StartDistanceMeterActivity();

            _barKeypadItem = OptionBarHelper.CreateKeypad();
            _barKeypadItem.Clicked += (a, b) => ToggleKeyboard();

            _closeShapeItem = OptionBarHelper.CreateCancel(Cancel);
        }

        protected override void SetupBarItems() {
            OptionBarItems = new[] { _barDistoItem, _barKeypadItem, _closeShapeItem };
        }

        void Cancel() {
            ReturnParentTool(_undoButton, _redoButton);
        }

        /// <summary>
        /// Exactly three arguments are required (polygon measurer, undo item, redo item); null or
        /// any other count throws. The casts use "as", so an argument of the wrong type becomes
        /// null instead of throwing.
        /// </summary>
        public override void Enter(params object[] args) {
            base.Enter(args);
            if (args == null) throw new ArgumentNullException();
            if (args.Length != 3) throw new ArgumentException();
            _measure = args[0] as PolygonMeasurer;
            _arcMeasurer.Points = _measure;
            _undoButton = args[1] as global::Android.Views.IMenuItem;
            _redoButton = args[2] as global::Android.Views.IMenuItem;
            // The undo and redo items start enabled only when CommandContainer already holds
            // something to undo or redo.
            SetMenuItemEnable(_undoButton, CommandContainer.CanUndo);
            SetMenuItemEnable(_redoButton, CommandContainer.CanRedo);
        }

        protected override void InitializeBarItems() {
            _barKeypadItem.IsSelected = IsKeyBoardVisible;
        }

        /// <summary>
        /// The arc measurer is drawn first, so the polygon measurer is painted over it.
        /// </summary>
        public override void Draw(Android.Graphics.Canvas canvas) {
            ArcMeasurerDrawing.Draw(_arcMeasurer, canvas, Coordinate, Paint);
            PolygonMeasurerDrawing.Draw(_measure, canvas, Coordinate, View.Width, View.Height);
        }

        /// <summary>
        /// The pan start only selects; later events act only while the current assistant point is
        /// set and not yet measured. Moves update CurrentPoint as a live preview. The drop is
        /// recorded as a command carrying the new point, the previous point and a setter, and the
        /// preview is then cleared.
        /// </summary>
        public override void Pan(PanGestureRecognizer gestureRecognizer) {
            var point = GetLogicalPoint(gestureRecognizer);
            if (gestureRecognizer.IsBegan) {
                SelectCurrentAssistantPoint(point);
            } else if (_arcMeasurer.CurrentAssistantPoint != null && !_arcMeasurer.CurrentAssistantPoint.IsMeasured) {
                if (!gestureRecognizer.IsDone) {
                    _arcMeasurer.CurrentPoint = point;
                } else if (gestureRecognizer.IsDone) {
                    var aap = _arcMeasurer.CurrentAssistantPoint;
                    CommandContainer.Execute(point, aap.Point, p => aap.Point = p);
                    _arcMeasurer.CurrentPoint = null;
                }
            }
            RefreshToolView();
        }

        public override void Tap(TapGestureRecognizer gestureRecognizer) {
            var point = GetLogicalPoint(gestureRecognizer);
            SelectCurrentAssistantPoint(point);
            RefreshToolView();
        }

        /// <summary>
        /// Every reference point within 16 device units of the touch is assigned in turn, so if
        /// several are in range the last one wins. It goes to ReferencePoint2 once the current
        /// assistant point has its first measurement, otherwise to ReferencePoint1. This uses the
        /// current assistant point from before the hit test below can switch it.
        /// </summary>
        void SelectCurrentAssistantPoint(Point2d point) {
            foreach (var refPoint in _arcMeasurer.GetAvailableReferencePoints()) {
                var distance = refPoint.Distance(point);
                if ((float)Coordinate.LogicalToDevice(distance) <= 16) {
                    var aap = _arcMeasurer.CurrentAssistantPoint;
                    if (aap.IsFirstMeasured)
                        aap.ReferencePoint2 = refPoint;
                    else
                        aap.ReferencePoint1 = refPoint;
                }
            }
            HitTestAssistantPoints(point);
        }

        /// <summary>
        /// AssistantPoint1 wins when both are within range. Measured points are never selected, and
        /// when nothing is hit the current assistant point stays as it was.
        /// </summary>
        private void HitTestAssistantPoints(Point2d point) {
            if (!_arcMeasurer.AssistantPoint1.IsMeasured &&
                HitTestAssistantPoint(_arcMeasurer.AssistantPoint1.Point, point))
                _arcMeasurer.CurrentAssistantPoint = _arcMeasurer.AssistantPoint1;
            else if (!_arcMeasurer.AssistantPoint2.IsMeasured &&
                HitTestAssistantPoint(_arcMeasurer.AssistantPoint2.Point, point))
                _arcMeasurer.CurrentAssistantPoint = _arcMeasurer.AssistantPoint2;
        }

        /// <summary>
        /// The distance is measured in logical units and converted to device units, so the 20-unit
        /// tolerance stays the same on screen at any zoom.
        /// </summary>
        private bool HitTestAssistantPoint(Point2d assistantPoint, Point2d point) {
            var distance = assistantPoint.Distance(point);
            if ((float)Coordinate.LogicalToDevice(distance) <= 20)
                return true;
            return false;
        }

        /// <summary>
        /// A null from Measure means the length could not be applied, and nothing changes.
        /// Otherwise the new point and its measured flag are queued, and Push runs only after every
        /// change is queued.
        /// </summary>
        public override void InputLength(double length) {
            var p = _arcMeasurer.Measure(length);
            if (p == null) return;
            if (!_arcMeasurer.IsMeasured) {
                var aap = _arcMeasurer.CurrentAssistantPoint;
                CommandContainer.ExecuteQueue(p.Value, aap.Point, v => aap.Point = v);
                if (!aap.IsFirstMeasured) {
                    // The first length sets IsFirstMeasured (new value true, previous value
                    // false).
                    CommandContainer.ExecuteQueue(true, false, v => aap.IsFirstMeasured = v);
                } else {
                    // The second length marks the point fully measured, and input moves on to the
                    // other assistant point.
                    CommandContainer.ExecuteQueue(true, false, v => aap.IsSecondMeasured = v);
                    _arcMeasurer.CurrentAssistantPoint = _arcMeasurer.IsCurrentFirstAssistantPoint
                        ? _arcMeasurer.AssistantPoint2
                        : _arcMeasurer.AssistantPoint1;
                }
                CommandContainer.Push();
            }
        }

        /// <summary>
        /// Whatever is passed, the menu items on cancel or the point list on done, goes to
        /// TryRestoreState as the argument array.
        /// </summary>
        void ReturnParentTool(params object[] args) {
            TryRestoreState(args);
        }

        public override void Finish() {
            DoneTool();
        }

        /// <summary>
        /// Command history recorded by this tool is dropped when the tool is left.
        /// </summary>
        public override void Leave() {
            CommandContainer.Clear();
        }

        public override void DoneTool() {
            // The point list is passed as one argument, AssistantPoint1 first, then
            // AssistantPoint2.
            var args = new List<Point2d>() { _arcMeasurer.AssistantPoint1.Point, _arcMeasurer.AssistantPoint2.Point };
            ReturnParentTool(args);
        }
    }
}
