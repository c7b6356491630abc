/*
 * Lists the photo sort choices, with None as the zero default.
 */
namespace Gartatec.Fep.App
{
    public enum DigramPhotoSortType
    {
        None = 0,
        Tab = 1,
        Room = 2,
    }
}
