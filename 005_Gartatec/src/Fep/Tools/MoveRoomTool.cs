/*
 * Moves a room by dragging, snapping the drag end to corners and walls of rooms and elevations
 * that overlap the visible area. Enter needs an IRoom as the first shape, sets up both snap rules,
 * and adds notes whose arrow lies in the room floor to the selection. BeginPan passes the drag
 * start to the rules. GetEndPoint snaps every drag point. Move offsets the layer selection in one
 * command, then resets the combined rule.
 */
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using System.Linq;

namespace Gartatec.Fep.Tools
{
    public class MoveRoomTool : MoveTool
    {
        public MoveRoomTool(ToolManager toolManager) : base(toolManager)
        {
            // The rule combined by | is the one used in GetEndPoint and drawn in DoDraw.
            _alignRule = _snapRoomCornerRule | _snapRoomWallRule;
        }
        private AlignRule _alignRule;
        private SnapPrismCornerRule _snapRoomCornerRule = new SnapPrismCornerRule();
        private SnapPrismWallRule _snapRoomWallRule = new SnapPrismWallRule();
        private IRoom _room;
        public override void Enter(params object[] args)
        {
            base.Enter(args);
            _room = _shapes.FirstOrDefault() as IRoom;
            if (_room == null)
            {
                throw new System.ArgumentException();
            }
            InitializeAlignRules();
            // Notes joined to the selection here are reached by Move, which iterates
            // LayerContext.Selection rather than _shapes.
            foreach (var note in LayerContext.Layer.Notes)
            {
                if (_room.Floor.GeoRegion.Contains(note.ArrowPosition) > 0)
                {
                    LayerContext.Select(note);
                }
            }
        }
        protected virtual void InitializeAlignRules()
        {
            _snapRoomWallRule.Prism = _snapRoomCornerRule.Prism = _room;
            _snapRoomWallRule.Shapes = _snapRoomCornerRule.Shapes = GetInScreenShapes();
        }
        private IPrism[] GetInScreenShapes()
        {
            var v = ModelToolHost.ModelView;
            // View bounds in device units are mapped to logical units. Rooms are tested by their
            // wall frame bounds and elevations by their floor bounds.
            var deviceBounding = new Gartatec.GeometryLib.Rect2d(v.Left, v.Top, v.Right, v.Bottom);
            var screenBounding = LayerContext.Coordinate.DeviceToLogical(deviceBounding);
            var rooms = LayerContext.Layer.Rooms.Where(r => r.WallSectionFrame.BoundingRect.Overlaps(screenBounding));
            var elevations = LayerContext.Layer.TopElevations.Where(e => e.Floor.GeoRegion.BoundingRect.Overlaps(screenBounding));
            return rooms.ToArray().Concat<IPrism>(elevations.ToArray()).ToArray();
        }
        protected override void DoDraw(Canvas canvas)
        {
            base.DoDraw(canvas);
            AlignRuleDrawManager.Draw(_alignRule, canvas, Paint, Coordinate, _startPoint, View.Width, View.Height);
        }

        protected override void BeginPan(PanGestureRecognizer gestureRecognizer)
        {
            base.BeginPan(gestureRecognizer);
            // Set after base.BeginPan, which provides _startPoint.
            _snapRoomWallRule.StartPoint = _snapRoomCornerRule.StartPoint = _startPoint.Value;
        }
        protected override Point2d GetEndPoint(PanGestureRecognizer gestureRecognizer)
        {
            return _alignRule.Align(base.GetEndPoint(gestureRecognizer));
        }
        protected override void Move()
        {
            using (CommandManager.Start())
            {
                var offset = _endPoint.Value - _startPoint.Value;
                // Shapes in the selection that are not ITopLevelShape are left in place.
                foreach (var shape in LayerContext.Selection)
                {
                    var s = shape as ITopLevelShape;
                    if (s != null)
                    {
                        s.Offset(offset);
                    }
                }
                // Doors and windows are updated once, after all offsets and inside the same
                // command.
                LayerContext.Layer.UpdateDoorWindow(true);
                CommandManager.Commit();
            }
            _alignRule.Reset();          
        }
    }
}
