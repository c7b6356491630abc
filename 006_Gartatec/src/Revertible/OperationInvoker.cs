namespace Gartatec.Revertible
{
    /// <summary>
    /// One step of a recorded change: the redo or the undo half.
    /// </summary>
    public delegate void OperationInvoker();
}
