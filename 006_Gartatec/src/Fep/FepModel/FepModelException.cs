using System;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Thrown when the estimating model meets a state it can't handle.
    /// </summary>
    public class FepModelException : Exception
    {
        public FepModelException() { }

        public FepModelException(string message)
            : base(message) { }

        public FepModelException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
