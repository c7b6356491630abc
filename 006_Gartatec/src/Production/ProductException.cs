/*
 * Exception raised by product code, as when ProductDatabase.DefaultGrout is given a non-grout
 * product. It adds no members: each constructor passes straight to Exception, including the
 * protected one used for deserialization.
 */
using System;
using System.Runtime.Serialization;

using System.Security.Permissions;

namespace Gartatec.Production
{
    /// <summary>
    /// Issue extension
    /// </summary>
    [Serializable]
    public class ProductException : Exception
    {
        public ProductException() {}

        public ProductException(string message)
            : base(message) { }

        protected ProductException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        public ProductException(string message, Exception innerException)
            : base(message, innerException) { }

        /// <summary>
        /// Only defers to the base; the link demand requires serialization-formatter permission
        /// from callers.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
