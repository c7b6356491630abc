/*
 * Window variant of the opening-move tool. It builds the dragged unit as a new window carrying the
 * source window's altitude, width, height, label and photos.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Tools
{
    public class MoveWindowTool : MoveOpeningTool
    {
        public MoveWindowTool(ToolManager toolManager) : base(toolManager)
        {
        }

        public override void InitializeWallUnit()
        {
            // Without a source, no unit is created.
            if (_srcWallUnit != null)
            {
                _wallUnit = FepShapeFactory.Instance.CreateWindow();
                (_wallUnit as IWindow).Altitude = (_srcWallUnit as IWindow).Altitude;
                _wallUnit.Width = _srcWallUnit.Width;
                _wallUnit.Height = _srcWallUnit.Height;
                _wallUnit.Label = _srcWallUnit.Label;

                foreach (var p in _srcWallUnit.Photos)
                {
                    _wallUnit.Photos.Add(p);
                }
            }
        }
    }
}
