/*
 * Door variant of the opening-move tool. It builds a new door carrying the source door's
 * properties as the dragged unit, and draws that door's leaf over the base preview.
 */
using Android.Graphics;

using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class MoveDoorTool : MoveOpeningTool
    {
        private IDoor Door => _wallUnit as IDoor;

        public MoveDoorTool(ToolManager toolManager) : base(toolManager)
        {
        }

        public override void InitializeWallUnit()
        {
            if (_srcWallUnit != null)
            {
                // Width, height, label, opening side and direction, style and floor-area flag come
                // from the source, and each entry of its Photos is added to the new door; without
                // a source nothing is built.
                var tempDoor = _srcWallUnit as IDoor;
                var newDoor = FepShapeFactory.Instance.CreateDoor();
                newDoor.Width = tempDoor.Width;
                newDoor.Height = tempDoor.Height;
                newDoor.Label = tempDoor.Label;
                newDoor.OpenLeft = tempDoor.OpenLeft;
                newDoor.OpenIn = tempDoor.OpenIn;
                newDoor.Style = tempDoor.Style;
                newDoor.IgnoreFloorArea = tempDoor.IgnoreFloorArea;

                foreach (var photoData in tempDoor.Photos)
                {
                    newDoor.Photos.Add(photoData);
                }

                _wallUnit = newDoor;
            }
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            if (_wallUnit == null)
            {
                return;
            }

            // Until the new door sits on a floor line, the source door's wall thickness is used.
            var wallThickness = (_wallUnit.FloorLine == null
                ? _srcWallUnit.FloorLine.WallSection.Thickness
                : Door.FloorLine.WallSection.Thickness);
            // The leaf is drawn along the first line of the door's region.
            DoorDrawer.DrawDoorLeaf(canvas, Paint, Coordinate, Door.GeoRegion.Lines[0].From, Door.GeoRegion.Lines[0].To,
                Door.FromLeft, Door.Position, Door.Width, wallThickness,
                Door.OpenLeft, Door.OpenIn, Door.Style, true);
        }
    }
}
