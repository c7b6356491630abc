/*
 * Moves a wall unit by dragging a new unit built from the source one, and on release replaces the
 * source with it inside one command. Subclasses build the new unit in InitializeWallUnit. The HTML
 * data attached to the source is carried over to the new unit.
 */
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class MoveOpeningTool : OpeningTool
    {
        protected IWallUnit _srcWallUnit;

        public MoveOpeningTool(ToolManager toolManager) : base(toolManager)
        {
        }

        public override void Enter(params object[] args)
        {
            // The source is stored before base.Enter so anything run there can read it; args must
            // hold at least one element.
            _srcWallUnit = args[0] as IWallUnit;

            base.Enter(args);
        }

        public override void InitializeWallUnit()
        {
        }

        public override void PanUp(Point2d logicMovePoint)
        {
            // Nothing happens if the dragged unit is missing, invalid on its floor line or
            // colliding, or if the source is not on a floor line.
            if (_wallUnit == null || false ==_wallUnit.IsValidOnFloorLine
                || _wallUnit.IsCollidingOnFloorLine(_srcWallUnit))
            {
                return;
            }

            if (_srcWallUnit == null || _srcWallUnit.FloorLine == null)
            {
                return;
            }

            var model = _wallUnit.FloorLine.Model;
            model.GetShapeHtmlData(_srcWallUnit, out var htmlData);

            using (model.CommandMgr.Start())
            {
                // The source leaves its room first. The new unit is checked again and added to the
                // room of its own floor line, which can differ from the source's room.
                var room = _srcWallUnit.FloorLine.GetParentShape(ShapeType.Room) as IRoom;
                room.RemoveWallUnit(_srcWallUnit);
                room.Floor.Update();

                if (_wallUnit.IsValidOnFloorLine && !_wallUnit.IsCollidingOnFloorLine(_wallUnit))
                {
                    _wallUnit.UpdateLabelPos();
                    var room1 = _wallUnit.FloorLine.GetParentShape(ShapeType.Room) as IRoom;
                    room1.AddWallUnit(_wallUnit);
                    room1.Floor.Update();
                }
                LayerContext.Layer.UpdateDoorWindow();

                model.SetShapeHtmlData(_wallUnit, htmlData);
                
                model.CommandMgr.Commit();
            }

            ModelToolHost.ToolView.TapShape = _wallUnit;
        }
    }
}
