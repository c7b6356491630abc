using System;

namespace Gartatec.Commands
{
    /// <summary>
    /// A step given as two actions, one to do it and one to undo it.
    /// </summary>
    public class ZeroArgumentCommand : Command
    {
        readonly Action _execute;
        readonly Action _undo;

        public ZeroArgumentCommand(Action execute, Action undo)
        {
            _execute = execute;
            _undo = undo;
        }

        public override void Execute()
        {
            _execute();
        }

        public override void Undo()
        {
            _undo();
        }
    }
}
