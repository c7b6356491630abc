using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Gartatec.Revertible
{
    /// <summary>
    /// Undo and redo history of one area. Edits are recorded on the current command between Start
    /// and Commit; a Start inside an open command nests in it, and only the outermost Commit ends
    /// it. Cancel takes back what was recorded since the matching Start. An invisible command
    /// adds its changes to the last history command instead of making a step of its own.
    /// </summary>
    public class CommandManager
    {
        private readonly List<Command> _history = new List<Command>();
        private readonly List<Command> _redos = new List<Command>();
        private readonly List<int> _marks = new List<int>();
        private readonly object _mutex = new object();
        private Command _current;
        private int _initLevel;
        private int _wrapLevel;
        private bool _undoing;
        private bool _redoing;
        private bool _damaged;

        /// <summary>
        /// Raised with the command as sender after it is committed, undone or redone.
        /// </summary>
        public event EventHandler<CommandDoneEventArgs> CommandDone;
        /// <summary>
        /// Raised with the command as sender before the outermost Commit ends it; handlers may
        /// still record changes, or cancel it.
        /// </summary>
        public event EventHandler CommandCommitting;
        /// <summary>
        /// Raised with the command as sender before the outermost Cancel takes it back.
        /// </summary>
        public event EventHandler CommandCancelling;

        public Command CurrentCommand { get { return _current; } }
        public Command LastCommand { get { return _history.Count == 0 ? null : _history[_history.Count - 1]; } }
        public int HistoryCount { get { return _history.Count; } }

        public bool Undoing { get { return _undoing; } }
        public bool Redoing { get { return _redoing; } }
        public bool UndoingOrRedoing { get { return _undoing || _redoing; } }
        public bool IsInitializing { get { return _initLevel > 0; } }
        public bool CommandWrapped { get { return _wrapLevel > 0; } }
        /// <summary>
        /// True once an undo, redo or cancel failed halfway, which leaves the area's state unknown.
        /// </summary>
        public bool IsDamaged { get { return _damaged; } }

        public bool CanUndo { get { return _current == null && !UndoingOrRedoing && _history.Count != 0; } }
        public bool CanRedo { get { return _current == null && !UndoingOrRedoing && _redos.Count != 0; } }

        internal int Depth { get { return _marks.Count; } }

        /// <summary>
        /// Opens a command, or nests in the one open. Disposing the result ends what is still
        /// open at its level: committed when commit is true, cancelled otherwise.
        /// </summary>
        public CommandManagerDisposer Start(string description = "", bool showEffect = true,
                                            [CallerMemberName] string methodName = "",
                                            [CallerFilePath] string filePath = "",
                                            [CallerLineNumber] int lineNumber = 0,
                                            bool commit = false)
        {
            return StartCommand(description, showEffect, false, commit);
        }

        public CommandManagerDisposer StartInvisible(bool showEffect = true)
        {
            return StartCommand(string.Empty, showEffect, true, false);
        }

        private CommandManagerDisposer StartCommand(string description, bool showEffect, bool invisible, bool commit)
        {
            if (UndoingOrRedoing)
                throw new RevertibleException("A command can not start while undoing or redoing.");
            if (_current == null)
            {
                EnterModificationMutex();
                _current = new Command(description, showEffect, invisible);
            }
            _marks.Add(_current.ChangeCount);
            return new CommandManagerDisposer(this, _marks.Count, commit);
        }

        /// <summary>
        /// Ends the innermost Start. The outermost one puts the command in the history (unless
        /// canUndo is false) and clears the redos; an invisible command is added to the last
        /// history command.
        /// </summary>
        public void Commit(bool showEffect = true, bool canUndo = true)
        {
            Command cmd = _current;
            if (cmd == null)
                throw new RevertibleException("No command to commit.");
            if (_marks.Count > 1)
            {
                _marks.RemoveAt(_marks.Count - 1);
                return;
            }

            if (CommandCommitting != null)
                CommandCommitting(cmd, EventArgs.Empty);
            if (_current != cmd)
                return; // cancelled by a handler

            cmd.ShowEffect = cmd.ShowEffect && showEffect;
            End();
            if (canUndo)
            {
                if (!cmd.Invisible)
                {
                    _history.Add(cmd);
                    _redos.Clear();
                }
                else if (LastCommand != null)
                {
                    List<Change> changes = new List<Change>();
                    cmd.GetChanges(changes);
                    LastCommand.AppendChanges(changes);
                }
            }
            OnCommandDone(cmd, CommandDoneType.EndCommand);
        }

        /// <summary>
        /// Takes back the changes recorded since the innermost Start and ends it; the outermost
        /// one ends the command. Nothing happens without an open command.
        /// </summary>
        public void Cancel()
        {
            Command cmd = _current;
            if (cmd == null)
                return;
            int mark = _marks[_marks.Count - 1];
            bool outermost = _marks.Count == 1;
            if (outermost && CommandCancelling != null)
                CommandCancelling(cmd, EventArgs.Empty);

            _undoing = true;
            try
            {
                cmd.UndoAfter(mark);
            }
            catch
            {
                _damaged = true;
                throw;
            }
            finally
            {
                _undoing = false;
                if (outermost)
                    End();
                else
                    _marks.RemoveAt(_marks.Count - 1);
            }
        }

        private void End()
        {
            _current = null;
            _marks.Clear();
            LeaveModificationMutex();
        }

        public void Undo()
        {
            if (!CanUndo)
                return;
            Command cmd = _history[_history.Count - 1];
            _history.RemoveAt(_history.Count - 1);
            Replay(cmd, true);
            _redos.Add(cmd);
            OnCommandDone(cmd, CommandDoneType.Undo);
        }

        public void Redo()
        {
            if (!CanRedo)
                return;
            Command cmd = _redos[_redos.Count - 1];
            _redos.RemoveAt(_redos.Count - 1);
            Replay(cmd, false);
            _history.Add(cmd);
            OnCommandDone(cmd, CommandDoneType.Redo);
        }

        private void Replay(Command cmd, bool undo)
        {
            EnterModificationMutex();
            if (undo) _undoing = true; else _redoing = true;
            try
            {
                if (undo) cmd.Undo(); else cmd.Redo();
            }
            catch
            {
                _damaged = true;
                throw;
            }
            finally
            {
                _undoing = _redoing = false;
                LeaveModificationMutex();
            }
        }

        /// <summary>
        /// Forgets the undo and redo steps and what the open command has recorded so far (what it
        /// did stays), so a later Cancel takes back nothing before this.
        /// </summary>
        public void ClearHistory()
        {
            _history.Clear();
            _redos.Clear();
            _current?.SetChanges(new List<Change>());
            for (int i = 0; i < _marks.Count; i++)
                _marks[i] = 0;
        }

        /// <summary>
        /// While the result is not disposed, the area is being set up and edits are not recorded.
        /// </summary>
        public IDisposable Init()
        {
            _initLevel++;
            return new InitScope(this);
        }

        /// <summary>
        /// While the result is not disposed, edits are not recorded one by one; the caller
        /// records one change for all of them.
        /// </summary>
        public CommandWrapperDisposer WrapCommand()
        {
            _wrapLevel++;
            return new CommandWrapperDisposer(this);
        }

        internal void Unwrap()
        {
            if (_wrapLevel > 0)
                _wrapLevel--;
        }

        /// <summary>
        /// Holds off edits from other threads; commands, undo and redo take it too.
        /// </summary>
        public void EnterModificationMutex()
        {
            Monitor.Enter(_mutex);
        }

        public void LeaveModificationMutex()
        {
            if (Monitor.IsEntered(_mutex))
                Monitor.Exit(_mutex);
        }

        private void OnCommandDone(Command cmd, CommandDoneType type)
        {
            if (CommandDone != null)
                CommandDone(cmd, new CommandDoneEventArgs(type));
        }

        private sealed class InitScope : IDisposable
        {
            private CommandManager _mgr;

            public InitScope(CommandManager mgr)
            {
                _mgr = mgr;
            }

            public void Dispose()
            {
                if (_mgr != null && _mgr._initLevel > 0)
                    _mgr._initLevel--;
                _mgr = null;
            }
        }
    }
}
