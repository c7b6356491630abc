using System;
using System.Collections.Generic;

namespace Gartatec.Commands
{
    /// <summary>
    /// One undoable step. The Create methods build the usual steps: a value set from an old to a
    /// new value, and an add, insert, replace or remove on a list or a dictionary.
    /// </summary>
    public abstract class Command
    {
        /// <summary>
        /// Free for the caller, e.g. the shape and the kind of change.
        /// </summary>
        public object Tag { get; set; }

        public abstract void Execute();

        public abstract void Undo();

        public virtual void Redo()
        {
            Execute();
        }

        public static Command Create(Action execute, Action undo)
        {
            return new ZeroArgumentCommand(execute, undo);
        }

        /// <summary>
        /// Execute hands newValue to setter, undo hands it oldValue.
        /// </summary>
        public static Command Create<T>(T newValue, T oldValue, Action<T> setter)
        {
            return new Command<T>(newValue, setter, _ => setter(oldValue));
        }

        public static Command Create<TTarget, T>(TTarget target, T newValue, T oldValue, Action<TTarget, T> setter)
        {
            return new Command<TTarget, T>(target, newValue, setter, (t, _) => setter(t, oldValue));
        }

        /// <summary>
        /// Undo removes the last item, the one execute added.
        /// </summary>
        public static Command CreateListAdd<T>(IList<T> list, T item)
        {
            return Create(() => list.Add(item), () => list.RemoveAt(list.Count - 1));
        }

        public static Command CreateListInsert<T>(IList<T> list, int index, T item)
        {
            return Create(() => list.Insert(index, item), () => list.RemoveAt(index));
        }

        /// <summary>
        /// The item replaced is read when the command runs, so undo puts back what was there then.
        /// </summary>
        public static Command CreateListReplace<T>(IList<T> list, int index, T item)
        {
            T old = default(T);
            return Create(() => { old = list[index]; list[index] = item; }, () => list[index] = old);
        }

        public static Command CreateDictionaryAdd<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            return Create(() => dictionary.Add(key, value), () => dictionary.Remove(key));
        }

        public static Command CreateDictionaryRemove<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue old = default(TValue);
            return Create(() => { old = dictionary[key]; dictionary.Remove(key); }, () => dictionary.Add(key, old));
        }

        /// <summary>
        /// Sets a new value under an existing key; undo puts back the value it replaced.
        /// </summary>
        public static Command CreateDictionaryReplace<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            TValue old = default(TValue);
            return Create(() => { old = dictionary[key]; dictionary[key] = value; }, () => dictionary[key] = old);
        }
    }
}
