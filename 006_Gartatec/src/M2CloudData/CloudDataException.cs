/*
 * Exception type for the cloud data code, with the four usual exception constructors and binary
 * serialization support. It adds no fields, so serializing it stores only what the base Exception
 * stores.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Gartatec.M2CloudData
{
	[Serializable]
	public class CloudDataException : Exception
	{
		public CloudDataException() { }
		public CloudDataException(string message) : base(message) { }
		protected CloudDataException(SerializationInfo info, StreamingContext context) : base(info, context) { }
		public CloudDataException(string message, Exception innerException) : base(message, innerException) { }
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
