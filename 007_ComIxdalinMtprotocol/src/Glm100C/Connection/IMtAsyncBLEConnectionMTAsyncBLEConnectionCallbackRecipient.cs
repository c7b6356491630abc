using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Connection
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.connection']/interface[@name='MtAsyncBLEConnection.MTAsyncBLEConnectionCallbackRecipient']"
	[Register ("com/ixdalin/mtprotocol/glm100C/connection/MtAsyncBLEConnection$MTAsyncBLEConnectionCallbackRecipient", "", "Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipientInvoker")]
	public interface IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.connection']/interface[@name='MtAsyncBLEConnection.MTAsyncBLEConnectionCallbackRecipient']/method[@name='onBLECharacteristicChanged' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("onBLECharacteristicChanged", "([B)V", "GetOnBLECharacteristicChanged_arrayBHandler:Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipientInvoker, MtProtocolLib")]
		void OnBLECharacteristicChanged (byte[] p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.connection']/interface[@name='MtAsyncBLEConnection.MTAsyncBLEConnectionCallbackRecipient']/method[@name='onBLEWriteFinished' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onBLEWriteFinished", "(I)V", "GetOnBLEWriteFinished_IHandler:Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipientInvoker, MtProtocolLib")]
		void OnBLEWriteFinished (int p0);

	}
}
