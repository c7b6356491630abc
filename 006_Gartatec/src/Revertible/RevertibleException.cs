using System;

namespace Gartatec.Revertible
{
    public class RevertibleException : Exception
    {
        public RevertibleException(string message) : base(message)
        {
        }

        public RevertibleException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// A list change that failed to redo or undo: the operation, the list's size then and the
    /// indexes or items it was given.
    /// </summary>
    public class RevListException<T> : RevertibleException
    {
        public RevListException(Exception inner, string operation, params object[] args)
            : base(operation + "(" + string.Join(", ", args) + ") failed on " + typeof(T).Name + " list.", inner)
        {
        }
    }
}
