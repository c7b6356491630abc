/*
 * Something that may be in an editing state and can be told to end it.
 */
namespace Gartatec.Sketchs.Tools
{
    public interface IEditable
    {
        bool IsEditing { get;  }
        void EndEdit();
    }
}
