/*
 * Runs a fixed set of steps as one. Execute and Redo go first to last, while Undo goes last to
 * first, so each step is undone in the state it left behind.
 */
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Commands
{
    /// <summary>
    /// Several steps as one: they run in order and are undone in reverse order.
    /// </summary>
    public class MacroCommand : Command
    {
        readonly Command[] _commands;

        public MacroCommand(IEnumerable<Command> commands)
        {
            // Copying to an array keeps the macro apart from its source list, so CommandManager
            // can clear its queue right after building one without emptying it.
            _commands = commands.ToArray();
        }

        public override void Execute()
        {
            foreach (var command in _commands)
            {
                command.Execute();
            }
        }

        public override void Undo()
        {
            for (int i = _commands.Length - 1; i >= 0; i--)
            {
                _commands[i].Undo();
            }
        }

        public override void Redo()
        {
            foreach (var command in _commands)
            {
                command.Redo();
            }
        }
    }
}
