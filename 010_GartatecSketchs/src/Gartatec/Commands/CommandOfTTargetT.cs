using System;

namespace Gartatec.Commands
{
    /// <summary>
    /// A step that hands a target and a value to its execute and undo actions.
    /// </summary>
    public class Command<TTarget, T> : Command
    {
        readonly TTarget _target;
        readonly T _value;
        readonly Action<TTarget, T> _execute;
        readonly Action<TTarget, T> _undo;

        public Command(TTarget target, T value, Action<TTarget, T> execute, Action<TTarget, T> undo)
        {
            _target = target;
            _value = value;
            _execute = execute;
            _undo = undo;
        }

        public override void Execute()
        {
            _execute(_target, _value);
        }

        public override void Undo()
        {
            _undo(_target, _value);
        }
    }
}
