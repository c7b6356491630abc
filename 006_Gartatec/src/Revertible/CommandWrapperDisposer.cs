using System;

namespace Gartatec.Revertible
{
    /// <summary>
    /// Returned by CommandManager.WrapCommand: disposing it records edits one by one again.
    /// </summary>
    public sealed class CommandWrapperDisposer : IDisposable
    {
        private CommandManager _mgr;

        internal CommandWrapperDisposer(CommandManager mgr)
        {
            _mgr = mgr;
        }

        public void Dispose()
        {
            if (_mgr != null)
                _mgr.Unwrap();
            _mgr = null;
        }
    }
}
