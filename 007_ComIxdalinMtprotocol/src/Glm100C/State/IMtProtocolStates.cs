using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.Glm100C.State
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.state']/interface[@name='MtProtocolStates']"
	// The constants themselves are in MtProtocolStates.
	[Register ("com/ixdalin/mtprotocol/glm100C/state/MtProtocolStates", "", "Com.Ixdalin.Mtprotocol.Glm100C.State.IMtProtocolStatesInvoker")]
	public interface IMtProtocolStates : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{
	}
}
