/*
 * Creates the two handler lists behind IEventHandlerMgr: one for plain EventHandler and a generic
 * one for EventHandler<T>. The two are alike except for the delegate type. Each list locks its own
 * List for every read and write, so adding, removing and checking emptiness can run from several
 * threads. A null handler is dropped when it is added.
 */
using System;
using System.Collections.Generic;

namespace Gartatec
{
    /// <summary>
    /// Creates event handler lists. Handlers are called in the order they were added, on a copy
    /// of the list, so a handler may add or remove handlers while the event is delivered.
    /// </summary>
    public static class EventHandlerMgr
    {
        public static IEventHandlerMgr Create()
        {
            return new HandlerList();
        }

        public static IEventHandlerMgr<T> Create<T>() where T : EventArgs
        {
            return new HandlerList<T>();
        }

        private class HandlerList<T> : IEventHandlerMgr<T> where T : EventArgs
        {
            private readonly List<EventHandler<T>> _handlers = new List<EventHandler<T>>();

            public bool IsEmpty
            {
                get { lock (_handlers) return _handlers.Count == 0; }
            }

            public void AddHandler(EventHandler<T> handler)
            {
                if (handler == null)
                    return;
                lock (_handlers) _handlers.Add(handler);
            }

            public void RemoveHandler(EventHandler<T> handler)
            {
                // List.Remove drops only the first equal delegate, so a handler added twice stays
                // registered once, and removing one that was never added does nothing.
                lock (_handlers) _handlers.Remove(handler);
            }

            public void DeliverEvent(object sender, T e)
            {
                EventHandler<T>[] handlers;
                // The handlers are called outside the lock, so other threads can add or remove
                // handlers meanwhile. A handler added during delivery is first called by the next
                // DeliverEvent, and an exception from one handler skips the handlers after it.
                lock (_handlers) handlers = _handlers.ToArray();
                foreach (EventHandler<T> handler in handlers)
                    handler(sender, e);
            }
        }

        private class HandlerList : IEventHandlerMgr
        {
            private readonly List<EventHandler> _handlers = new List<EventHandler>();

            public bool IsEmpty
            {
                get { lock (_handlers) return _handlers.Count == 0; }
            }

            public void AddHandler(EventHandler handler)
            {
                if (handler == null)
                    return;
                lock (_handlers) _handlers.Add(handler);
            }

            public void RemoveHandler(EventHandler handler)
            {
                lock (_handlers) _handlers.Remove(handler);
            }

            public void DeliverEvent(object sender, EventArgs e)
            {
                EventHandler[] handlers;
                // Uses the same copy-then-call delivery as the typed list above.
                lock (_handlers) handlers = _handlers.ToArray();
                foreach (EventHandler handler in handlers)
                    handler(sender, e);
            }
        }
    }
}
