/*
 * Declares two exception types. Each derives directly from Exception, so catching M2CloudException
 * does not catch M2CloudNeedLogoutException.
 */
using System;

namespace Gartatec.Fep.Licenses
{
	public class M2CloudException : Exception
	{
		public M2CloudException()
		{
		}

		public M2CloudException(string message)
			: base(message)
		{
		}

		public M2CloudException(string message, Exception innerException)
			: base(message, innerException)
		{

		}
	}

	public class M2CloudNeedLogoutException : Exception
	{
		public M2CloudNeedLogoutException(string message)
			: base(message)
		{

		}
	}
}
