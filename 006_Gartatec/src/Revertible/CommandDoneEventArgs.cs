using System;

namespace Gartatec.Revertible
{
    public enum CommandDoneType
    {
        EndCommand,
        Undo,
        Redo
    }

    /// <summary>
    /// Raised with the command as sender when it has been committed, undone or redone.
    /// </summary>
    public class CommandDoneEventArgs : EventArgs
    {
        public CommandDoneEventArgs(CommandDoneType type)
        {
            CommandDoneType = type;
        }

        public CommandDoneType CommandDoneType { get; private set; }
    }
}
