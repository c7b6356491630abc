using System;

namespace Gartatec.Revertible
{
    /// <summary>
    /// Returned by CommandManager.Start: disposing it commits or cancels whatever is still open
    /// from that Start inwards.
    /// </summary>
    public sealed class CommandManagerDisposer : IDisposable
    {
        private CommandManager _mgr;
        private readonly int _level;
        private readonly bool _commit;

        internal CommandManagerDisposer(CommandManager mgr, int level, bool commit)
        {
            _mgr = mgr;
            _level = level;
            _commit = commit;
        }

        public void Dispose()
        {
            CommandManager mgr = _mgr;
            _mgr = null;
            if (mgr == null)
                return;
            while (mgr.CurrentCommand != null && mgr.Depth >= _level)
            {
                if (_commit)
                    mgr.Commit();
                else
                    mgr.Cancel();
            }
        }
    }
}
