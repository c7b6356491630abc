/*
 * Holds one value whose changes can be recorded for undo and redo. Each setter ignores a value
 * equal to the current one. Otherwise it asks the given area for either its ModifyCommand or its
 * LazyCommand, registers a replay delegate and a restore delegate on it when one exists, and then
 * assigns the value. A null area or command just assigns the value.
 */
using System;
using System.Collections.Generic;

namespace Gartatec.Revertible
{
    public class RevertibleValue<T>
    {
        public RevertibleValue()
        {
            _value = default(T);
        }

        public RevertibleValue(T def)
        {
            _value = def;
        }

        /// <summary>
        /// Reads the field of rv, so converting a null reference throws NullReferenceException.
        /// </summary>
        public static implicit operator T(RevertibleValue<T> rv)
        {
            return rv._value;
        }

        public T Value
        {
            get
            {
                return _value;
            }
        }

        protected T _value;

        public void SetRevertibleValue(IRevertibleArea ra, T value)
        {
            EqualityComparer<T> etor = EqualityComparer<T>.Default;
            // Equality uses the type's default comparer, so an equal value records nothing.
            if (etor.Equals(_value, value))
                return;

            // The only difference from SetRevertibleLazyValue is that this setter takes
            // ModifyCommand.
            Command cmd = ra == null ? null : ra.ModifyCommand;
            if (cmd != null)
            {
                T oldValue = _value;
                cmd.AddChange(
                    new OperationInvoker(() => _value = value),
                    new OperationInvoker(() => { _value = oldValue; })
                );
            }

            _value = value;
        }

        public void SetRevertibleLazyValue(IRevertibleArea ra, T value)
        {
            EqualityComparer<T> etor = EqualityComparer<T>.Default;
            if (etor.Equals(_value, value))
                return;

            // Takes the area's LazyCommand instead of ModifyCommand.
            Command cmd = ra == null ? null : ra.LazyCommand;
            if (cmd != null)
            {
                T oldValue = _value;
                cmd.AddChange(
                    new OperationInvoker(() => _value = value),
                    new OperationInvoker(() => { _value = oldValue; })
                );
            }

            _value = value;
        }


    }
}
