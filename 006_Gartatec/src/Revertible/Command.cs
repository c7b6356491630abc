using System.Collections.Generic;

namespace Gartatec.Revertible
{
    /// <summary>
    /// One undoable step: the changes recorded while it was open, in order, plus data that
    /// callers attach to it by key.
    /// </summary>
    public class Command
    {
        private readonly List<Change> _changes = new List<Change>();
        private Dictionary<object, object> _data;

        internal Command(string description, bool showEffect, bool invisible)
        {
            Description = description;
            ShowEffect = showEffect;
            Invisible = invisible;
        }

        public string Description { get; private set; }
        public bool ShowEffect { get; internal set; }
        public bool Invisible { get; private set; }

        internal int ChangeCount { get { return _changes.Count; } }

        /// <summary>
        /// Records a change that has just been made (or is about to be): redo makes it, undo
        /// takes it back.
        /// </summary>
        public void AddChange(OperationInvoker redo, OperationInvoker undo)
        {
            _changes.Add(new Change(redo, undo));
        }

        public void GetChanges(List<Change> changes)
        {
            changes.AddRange(_changes);
        }

        public void SetChanges(List<Change> changes)
        {
            _changes.Clear();
            _changes.AddRange(changes);
        }

        public void AppendChanges(List<Change> changes)
        {
            _changes.AddRange(changes);
        }

        public object GetData(object key)
        {
            object value = null;
            if (_data != null)
                _data.TryGetValue(key, out value);
            return value;
        }

        public void SetData(object key, object value)
        {
            if (_data == null)
                _data = new Dictionary<object, object>();
            _data[key] = value;
        }

        internal void Undo()
        {
            Change.UndoChanges(_changes);
        }

        internal void Redo()
        {
            Change.RedoChanges(_changes);
        }

        /// <summary>
        /// Takes back the changes recorded after the first count ones and forgets them.
        /// </summary>
        internal void UndoAfter(int count)
        {
            List<Change> tail = _changes.GetRange(count, _changes.Count - count);
            _changes.RemoveRange(count, _changes.Count - count);
            Change.UndoChanges(tail);
        }
    }
}
