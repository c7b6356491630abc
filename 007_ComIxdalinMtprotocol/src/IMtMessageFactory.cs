using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtMessageFactory']"
	[Register ("com/ixdalin/mtprotocol/MtMessageFactory", "", "Com.Ixdalin.Mtprotocol.IMtMessageFactoryInvoker")]
	public interface IMtMessageFactory : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtMessageFactory']/method[@name='createMessage' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.MtFrame']]"
		[Register ("createMessage", "(Lcom/ixdalin/mtprotocol/MtFrame;)Lcom/ixdalin/mtprotocol/MtMessage;", "GetCreateMessage_Lcom_ixdalin_mtprotocol_MtFrame_Handler:Com.Ixdalin.Mtprotocol.IMtMessageFactoryInvoker, MtProtocolLib")]
		global::Com.Ixdalin.Mtprotocol.IMtMessage CreateMessage (global::Com.Ixdalin.Mtprotocol.IMtFrame p0);

	}
}
