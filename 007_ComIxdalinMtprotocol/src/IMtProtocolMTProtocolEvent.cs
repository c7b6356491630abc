using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtProtocol.MTProtocolEvent']"
	[Register ("com/ixdalin/mtprotocol/MtProtocol$MTProtocolEvent", "", "Com.Ixdalin.Mtprotocol.IMtProtocolMTProtocolEventInvoker")]
	public interface IMtProtocolMTProtocolEvent : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{
	}
}
