using System;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// Thrown to abort a save or load; it passes through XmlZip.Load unwrapped, and
    /// GetCancelException finds it inside the exceptions that wrap it.
    /// </summary>
    public class SerializationCancelException : XmlableException
    {
        public SerializationCancelException() : base("Serialization canceled.")
        {
        }

        public SerializationCancelException(string message) : base(message)
        {
        }

        public static SerializationCancelException GetCancelException(Exception ex)
        {
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                SerializationCancelException sce = e as SerializationCancelException;
                if (sce != null)
                    return sce;
            }
            return null;
        }
    }
}
