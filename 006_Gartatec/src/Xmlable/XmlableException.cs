/*
 * Adds nothing to Exception: each of its three constructors passes straight to the matching base
 * constructor.
 */
using System;

namespace Gartatec.Xmlable
{
    public class XmlableException : Exception
    {
        public XmlableException()
        {
        }

        public XmlableException(string message) : base(message)
        {
        }

        public XmlableException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
