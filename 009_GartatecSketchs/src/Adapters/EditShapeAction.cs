/*
 * Lists the edits a selected shape can offer, with explicit numeric values from zero to eight.
 */
namespace Gartatec.Sketchs.Adapters
{
    public enum EditShapeAction
    {
        Delete = 0,
        Input = 1,
        ChangeSize = 2,
        ChangeSingleArrowStyle = 3,
        ChangeDoubleArrowStyle = 4,
        ChangeTextLocation = 5,
        ChangeFontSize = 6,
        ChangeArrowStyleAndTextLocation = 7,
        ChangeColor = 8,
    }
}
