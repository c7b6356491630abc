using System;
using System.Collections.Generic;

namespace Gartatec
{
    /// <summary>
    /// Holds back an event while suppressed: Suppress nests, and the last Dispose delivers the
    /// event once if it was marked Dirty in the meantime.
    /// </summary>
    public sealed class EventSuppressor : IDisposable
    {
        private readonly IEventHandlerMgr _mgr;
        private readonly object _sender;
        private int _level;

        public EventSuppressor(IEventHandlerMgr mgr, object sender)
        {
            _mgr = mgr;
            _sender = sender;
        }

        public bool IsSuppressed { get { return _level > 0; } }
        public bool Dirty { get; set; }

        public void Suppress()
        {
            ++_level;
        }

        public void Dispose()
        {
            if (--_level > 0)
                return;
            _level = 0;
            if (Dirty)
            {
                Dirty = false;
                _mgr.DeliverEvent(_sender, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// As EventSuppressor, for an event with arguments: the arguments given while suppressed are
    /// delivered in order by the last Dispose.
    /// </summary>
    public sealed class EventSuppressor<T> : IDisposable where T : EventArgs
    {
        private readonly IEventHandlerMgr<T> _mgr;
        private readonly object _sender;
        private readonly List<T> _args = new List<T>();
        private int _level;

        public EventSuppressor(IEventHandlerMgr<T> mgr, object sender)
        {
            _mgr = mgr;
            _sender = sender;
        }

        public bool IsSuppressed { get { return _level > 0; } }

        public void Suppress()
        {
            ++_level;
        }

        public void AddArgs(T args)
        {
            _args.Add(args);
        }

        public void Dispose()
        {
            if (--_level > 0)
                return;
            _level = 0;
            T[] args = _args.ToArray();
            _args.Clear();
            foreach (T e in args)
                _mgr.DeliverEvent(_sender, e);
        }
    }
}
