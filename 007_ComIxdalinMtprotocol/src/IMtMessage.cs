using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtMessage']"
	[Register ("com/ixdalin/mtprotocol/MtMessage", "", "Com.Ixdalin.Mtprotocol.IMtMessageInvoker")]
	public interface IMtMessage : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{
	}
}
