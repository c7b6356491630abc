using System;

namespace Gartatec
{
    /// <summary>
    /// The handlers of one event: added and removed through the event's accessors and called by
    /// DeliverEvent.
    /// </summary>
    public interface IEventHandlerMgr
    {
        bool IsEmpty { get; }
        void AddHandler(EventHandler handler);
        void RemoveHandler(EventHandler handler);
        void DeliverEvent(object sender, EventArgs e);
    }

    public interface IEventHandlerMgr<T> where T : EventArgs
    {
        bool IsEmpty { get; }
        void AddHandler(EventHandler<T> handler);
        void RemoveHandler(EventHandler<T> handler);
        void DeliverEvent(object sender, T e);
    }
}
