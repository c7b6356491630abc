namespace Gartatec.Revertible
{
    /// <summary>
    /// An owner of undoable objects: its command manager, the command that edits record on now
    /// (null when they are not to be recorded) and the command that lazy edits record on.
    /// </summary>
    public interface IRevertibleArea
    {
        CommandManager CommandMgr { get; }
        Command ModifyCommand { get; }
        Command LazyCommand { get; }
    }
}
