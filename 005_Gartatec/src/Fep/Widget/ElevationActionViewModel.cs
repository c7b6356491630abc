/*
 * View model behind the elevation actions. Resize and Rotate push interactive tools for the shape,
 * delete removes it, and SaveAsTemplate appends it to the cutout template set and saves that set.
 */
using AndroidX.Fragment.App;

using Gartatec.Droid.Dialogs;
using static Gartatec.Droid.Resource;

namespace Gartatec.Fep.Widget
{
    public class ElevationActionViewModel : ShapeDataContextViewModel<Gartatec.Fep.Model.IElevation>
    {
        public void Resize()
        {
            ToolManager.Push(typeof(Gartatec.Fep.Tools.DragElevationTool), Shape);
        }

        public void SaveAsTemplate()
        {
            var templateMgr = Gartatec.Fep.Templates.TemplateManagers.Cutout;
            // The template set is force-loaded before adding, so the shape is appended to the
            // current stored list instead of an unloaded one before Save writes it.
            templateMgr.ForceLoad();
            Gartatec.Fep.Model.IElevation shape = Shape;
            templateMgr.Shapes.Add(shape);
            templateMgr.Save();
        }

        public void Rotate()
        {
            ToolManager.Push(typeof(Gartatec.Fep.Tools.RotateTool), Shape);
        }

        public void DeleteElevation()
        {
            ShapeManager.DeleteShape(Shape);
        }
    }
}
