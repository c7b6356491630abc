using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtProtocol']"
	[Register ("com/ixdalin/mtprotocol/MtProtocol", "", "Com.Ixdalin.Mtprotocol.IMtProtocolInvoker")]
	public interface IMtProtocol : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtProtocol']/method[@name='addObserver' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtProtocol.MTProtocolEventObserver']]"
		[Register ("addObserver", "(Lcom/ixdalin/mtprotocol/MtProtocol$MTProtocolEventObserver;)V", "GetAddObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_Handler:Com.Ixdalin.Mtprotocol.IMtProtocolInvoker, MtProtocolLib")]
		void AddObserver (global::Com.Ixdalin.Mtprotocol.IMtProtocolMTProtocolEventObserver p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtProtocol']/method[@name='destroy' and count(parameter)=0]"
		[Register ("destroy", "()V", "GetDestroyHandler:Com.Ixdalin.Mtprotocol.IMtProtocolInvoker, MtProtocolLib")]
		void Destroy ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtProtocol']/method[@name='initialize' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtConnection']]"
		[Register ("initialize", "(Lcom/ixdalin/mtprotocol/MtConnection;)V", "GetInitialize_Lcom_ixdalin_mtprotocol_MtConnection_Handler:Com.Ixdalin.Mtprotocol.IMtProtocolInvoker, MtProtocolLib")]
		void Initialize (global::Com.Ixdalin.Mtprotocol.IMtConnection p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtProtocol']/method[@name='removeObserver' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtProtocol.MTProtocolEventObserver']]"
		[Register ("removeObserver", "(Lcom/ixdalin/mtprotocol/MtProtocol$MTProtocolEventObserver;)V", "GetRemoveObserver_Lcom_ixdalin_mtprotocol_MtProtocol_MTProtocolEventObserver_Handler:Com.Ixdalin.Mtprotocol.IMtProtocolInvoker, MtProtocolLib")]
		void RemoveObserver (global::Com.Ixdalin.Mtprotocol.IMtProtocolMTProtocolEventObserver p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtProtocol']/method[@name='reset' and count(parameter)=0]"
		[Register ("reset", "()V", "GetResetHandler:Com.Ixdalin.Mtprotocol.IMtProtocolInvoker, MtProtocolLib")]
		void Reset ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtProtocol']/method[@name='sendMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtMessage']]"
		[Register ("sendMessage", "(Lcom/ixdalin/mtprotocol/MtMessage;)V", "GetSendMessage_Lcom_ixdalin_mtprotocol_MtMessage_Handler:Com.Ixdalin.Mtprotocol.IMtProtocolInvoker, MtProtocolLib")]
		void SendMessage (global::Com.Ixdalin.Mtprotocol.IMtMessage p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtProtocol']/method[@name='setTimeout' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setTimeout", "(I)V", "GetSetTimeout_IHandler:Com.Ixdalin.Mtprotocol.IMtProtocolInvoker, MtProtocolLib")]
		void SetTimeout (int p0);

	}
}
