/*
 * Lets the user drag an arrow across a plan region to set that region's layout direction. Each end
 * point is snapped by a combined rule made of near-horizontal/vertical, the floor polygon and
 * near-45° rules, all anchored at the drag start. The arrow and alignment guides are drawn while
 * dragging. On release, the region receives the arrow's angle inside one command.
 */
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.GeometryLib;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Views;
using Android.Graphics;

namespace Gartatec.Fep.Tools
{
    public class SetLayoutDirectionTool : DragDropTool
    {
        private IPlanRegion _planRegion;
        private AlignRule _alignRule;
        private AlmostHorVertRule _horzVertRule = new AlmostHorVertRule();
        private LayoutDirectionRule _layoutRule = new LayoutDirectionRule();
        private Almost45DegreeRule _almost45Rule = new Almost45DegreeRule();

        public SetLayoutDirectionTool(ToolManager toolManager) : base(toolManager)
        {
            // Combines the three rules with the | operator; Pan gives them their reference points
            // when a drag begins.
            _alignRule = _horzVertRule | _layoutRule | _almost45Rule;
        }

        protected override void DoDraw(Canvas canvas)
        {
            if (_planRegion != null)
            {
                // Arrow size is 12 device pixels converted to logical units, so it keeps the same
                // on-screen size at every zoom.
                var r = Coordinate.DeviceToLogical(12d);
                DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
                DrawHelper.DrawLineWithArrow(canvas, _startPoint.Value, _endPoint.Value, r, Coordinate, Paint);
                AlignRuleDrawManager.Draw(_alignRule, canvas, Paint, Coordinate, _endPoint.Value, View.Width, View.Height);
            }
        }

        protected override Point2d GetEndPoint(PanGestureRecognizer gestureRecognizer)
        {
            var pt = base.GetEndPoint(gestureRecognizer);
            return _alignRule.Align(pt);
        }

        protected override void EndPan()
        {
            if (_planRegion != null && _startPoint.HasValue && _endPoint.HasValue)
            {
                SetDirection();
            }
            
            base.EndPan();
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            // base.Pan runs first, so the start point read below reflects this event.
            base.Pan(gestureRecognizer);
            var state = gestureRecognizer.State;
            if (state == GestureRecognizerState.Began)
            {
                _horzVertRule.ReferencePoint = _startPoint.Value;
                _almost45Rule.ReferencePoint = _startPoint.Value;
                _planRegion = LayerContext.HitTestPlanRegion(_startPoint.Value, false);
                if (_planRegion != null)
                {
                    // The snapping polygon is the floor region of the prism two parent levels
                    // above the plan region.
                    _layoutRule.Polygon = ((_planRegion.Parent.Parent as IPrism).Floor as IAreaShape).GeoRegion;
                    _layoutRule.ReferencePoint = _startPoint.Value;
                }
            }
        }

        /// <summary>
        /// Two-finger pans have no effect in this tool.
        /// </summary>
        public override void DoublePan(PanGestureRecognizer gestureRecognizer)
        {
            var done  = gestureRecognizer.IsDone;
        }

        private void SetDirection()
        {
            var v = _endPoint.Value - _startPoint.Value;
            using var c = CommandManager.Start("SetDirection");
            // Turning off automatic direction keeps the chosen angle, and the cuts are then reset
            // for it. All of this happens within one command, which is committed before the using
            // block disposes it.
            _planRegion.AutoLayoutDir = false;
            _planRegion.LayoutDirection = v.Angle;
            _planRegion.ResetCutAndUpdate(null, false);
            CommandManager.Commit();
        }
    }
}
