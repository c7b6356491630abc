/*
 * Kind of operation: create, update or delete.
 */
namespace Gartatec.Sketchs.Tools
{
    public enum OperationType
    {
        Create,
        Update,
        Delete
    }
}
