using System;

namespace Gartatec.Commands
{
    /// <summary>
    /// A step that hands a target and two values, e.g. an old and a new point, to its execute and
    /// undo actions.
    /// </summary>
    public class Command<TTarget, T1, T2> : Command
    {
        readonly TTarget _target;
        readonly T1 _value1;
        readonly T2 _value2;
        readonly Action<TTarget, T1, T2> _execute;
        readonly Action<TTarget, T1, T2> _undo;

        public Command(TTarget target, T1 value1, T2 value2, Action<TTarget, T1, T2> execute, Action<TTarget, T1, T2> undo)
        {
            _target = target;
            _value1 = value1;
            _value2 = value2;
            _execute = execute;
            _undo = undo;
        }

        public override void Execute()
        {
            _execute(_target, _value1, _value2);
        }

        public override void Undo()
        {
            _undo(_target, _value1, _value2);
        }
    }
}
