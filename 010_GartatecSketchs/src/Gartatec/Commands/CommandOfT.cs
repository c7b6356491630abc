using System;

namespace Gartatec.Commands
{
    /// <summary>
    /// A step that hands one argument to its execute and undo actions, e.g. a shape to add and
    /// remove.
    /// </summary>
    public class Command<T> : Command
    {
        readonly T _argument;
        readonly Action<T> _execute;
        readonly Action<T> _undo;

        public Command(T argument, Action<T> execute, Action<T> undo)
        {
            _argument = argument;
            _execute = execute;
            _undo = undo;
        }

        public override void Execute()
        {
            _execute(_argument);
        }

        public override void Undo()
        {
            _undo(_argument);
        }
    }
}
