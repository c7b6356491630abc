using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtProtocol.MTProtocolEventObserver']"
	[Register ("com/ixdalin/mtprotocol/MtProtocol$MTProtocolEventObserver", "", "Com.Ixdalin.Mtprotocol.IMtProtocolMTProtocolEventObserverInvoker")]
	public interface IMtProtocolMTProtocolEventObserver : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtProtocol.MTProtocolEventObserver']/method[@name='onEvent' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtProtocol.MTProtocolEvent']]"
		[Register ("onEvent", "(Lcom/ixdalin/mtprotocol/MtProtocol$MTProtocolEvent;)V", "GetOnEvent_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEvent_Handler:Com.Ixdalin.Mtprotocol.IMtProtocolMTProtocolEventObserverInvoker, MtProtocolLib")]
		void OnEvent (global::Com.Ixdalin.Mtprotocol.IMtProtocolMTProtocolEvent p0);

	}
}
