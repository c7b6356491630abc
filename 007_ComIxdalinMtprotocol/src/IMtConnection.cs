using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtConnection']"
	[Register ("com/ixdalin/mtprotocol/MtConnection", "", "Com.Ixdalin.Mtprotocol.IMtConnectionInvoker")]
	public interface IMtConnection : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// Binds Java isOpen() with signature ()Z. The handler name in the Register attribute must
		/// keep matching IMtConnectionInvoker in MtProtocolLib, or Java-to-managed dispatch fails.
		/// Each read crosses into Java, so the result can change between reads, for example after
		/// CloseConnection.
		/// </summary>
		bool IsOpen {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtConnection']/method[@name='isOpen' and count(parameter)=0]"
			[Register ("isOpen", "()Z", "GetIsOpenHandler:Com.Ixdalin.Mtprotocol.IMtConnectionInvoker, MtProtocolLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtConnection']/method[@name='closeConnection' and count(parameter)=0]"
		[Register ("closeConnection", "()V", "GetCloseConnectionHandler:Com.Ixdalin.Mtprotocol.IMtConnectionInvoker, MtProtocolLib")]
		void CloseConnection ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtConnection']/method[@name='openConnection' and count(parameter)=0]"
		[Register ("openConnection", "()V", "GetOpenConnectionHandler:Com.Ixdalin.Mtprotocol.IMtConnectionInvoker, MtProtocolLib")]
		void OpenConnection ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtConnection']/method[@name='read' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("read", "([B)I", "GetRead_arrayBHandler:Com.Ixdalin.Mtprotocol.IMtConnectionInvoker, MtProtocolLib")]
		int Read (byte[] p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtConnection']/method[@name='write' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("write", "([B)V", "GetWrite_arrayBHandler:Com.Ixdalin.Mtprotocol.IMtConnectionInvoker, MtProtocolLib")]
		void Write (byte[] p0);

	}
}
