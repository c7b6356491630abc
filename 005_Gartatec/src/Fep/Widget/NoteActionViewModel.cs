/*
 * Actions behind a note's dialog: Rotate pushes the rotate tool for the note, and DeleteNote
 * removes the note through the shape manager.
 */
using Android.OS;
using Gartatec.Fep.Model;
using Gartatec.Fep.Tools;

namespace Gartatec.Fep.Widget
{
    public class NoteActionViewModel : ShapeDataContextViewModel<INote>
    {
        public void Rotate()
        {
            ToolManager.Push(typeof(RotateTool), Shape);
        }

        public void DeleteNote()
        {
            ShapeManager.DeleteShape(Shape);
        }
    }
}
