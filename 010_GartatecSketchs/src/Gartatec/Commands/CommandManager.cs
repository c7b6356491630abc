using System;
using System.Collections.Generic;

namespace Gartatec.Commands
{
    /// <summary>
    /// Undo and redo history. Execute runs a step and records it; ExecuteQueue and Queue gather
    /// steps that Push then records as one. Committed is raised after a step is recorded, undone
    /// or redone.
    /// </summary>
    public class CommandManager
    {
        readonly Stack<Command> _undoStack = new Stack<Command>();
        readonly Stack<Command> _redoStack = new Stack<Command>();
        readonly List<Command> _queue = new List<Command>();

        public event EventHandler Committed;
        public event EventHandler CanUndoChanged;
        public event EventHandler CanRedoChanged;

        public bool CanUndo => _undoStack.Count > 0;
        public bool CanRedo => _redoStack.Count > 0;

        /// <summary>
        /// Runs the step and records it, together with any queued steps, as one undo step.
        /// </summary>
        public void Execute(Command command)
        {
            command.Execute();
            Push(command);
        }

        public void Execute<T>(T newValue, T oldValue, Action<T> setter)
        {
            Execute(Command.Create(newValue, oldValue, setter));
        }

        /// <summary>
        /// An action that keeps no state of its own, such as clearing a reference; it runs again
        /// on undo.
        /// </summary>
        public void Execute(Action action)
        {
            Execute(Command.Create(action, action));
        }

        public void ExecuteListAdd<T>(IList<T> list, T item)
        {
            Execute(Command.CreateListAdd(list, item));
        }

        public void ExecuteListInsert<T>(IList<T> list, int index, T item)
        {
            Execute(Command.CreateListInsert(list, index, item));
        }

        /// <summary>
        /// Runs the step and queues it until the next Push or Execute.
        /// </summary>
        public void ExecuteQueue(Command command)
        {
            command.Execute();
            Queue(command);
        }

        public void ExecuteQueue<T>(T newValue, T oldValue, Action<T> setter)
        {
            ExecuteQueue(Command.Create(newValue, oldValue, setter));
        }

        public void ExecuteQueue(Action execute, Action undo)
        {
            ExecuteQueue(Command.Create(execute, undo));
        }

        public void ExecuteQueue<T>(T argument, Action<T> execute, Action<T> undo)
        {
            ExecuteQueue(new Command<T>(argument, execute, undo));
        }

        public void ExecuteQueueListInsert<T>(IList<T> list, int index, T item)
        {
            ExecuteQueue(Command.CreateListInsert(list, index, item));
        }

        /// <summary>
        /// Queues a step that has already been done.
        /// </summary>
        public void Queue(Command command)
        {
            _queue.Add(command);
        }

        /// <summary>
        /// Records a step that has already been done, with the queued ones.
        /// </summary>
        public void Push(Command command)
        {
            Queue(command);
            Push();
        }

        /// <summary>
        /// Records the queued steps as one undo step and drops the redo history.
        /// </summary>
        public void Push()
        {
            if (_queue.Count == 0)
            {
                return;
            }

            var command = _queue.Count == 1 ? _queue[0] : new MacroCommand(_queue);
            _queue.Clear();
            ChangeHistory(() =>
            {
                _undoStack.Push(command);
                _redoStack.Clear();
            });
            Committed?.Invoke(this, EventArgs.Empty);
        }

        public void Undo()
        {
            var command = _undoStack.Peek();
            command.Undo();
            ChangeHistory(() => _redoStack.Push(_undoStack.Pop()));
            Committed?.Invoke(this, EventArgs.Empty);
        }

        public void Redo()
        {
            var command = _redoStack.Peek();
            command.Redo();
            ChangeHistory(() => _undoStack.Push(_redoStack.Pop()));
            Committed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Forgets the history and the queue; nothing is undone and Committed is not raised.
        /// </summary>
        public void Clear()
        {
            _queue.Clear();
            ChangeHistory(() =>
            {
                _undoStack.Clear();
                _redoStack.Clear();
            });
        }

        void ChangeHistory(Action change)
        {
            var canUndo = CanUndo;
            var canRedo = CanRedo;
            change();
            if (canUndo != CanUndo)
            {
                CanUndoChanged?.Invoke(this, EventArgs.Empty);
            }
            if (canRedo != CanRedo)
            {
                CanRedoChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
