/*
 * An exception type carrying a message and, optionally, the exception that caused it.
 */
using System;

namespace Gartatec.Fep.Model
{
    public class ShapeException : Exception
    {
        public ShapeException(string message) : base(message)
        {
        }

        public ShapeException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
