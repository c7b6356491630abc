using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Connection
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.connection']/interface[@name='MtAsyncConnection.MTAsyncConnectionObserver']"
	[Register ("com/ixdalin/mtprotocol/glm100C/connection/MtAsyncConnection$MTAsyncConnectionObserver", "", "Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncConnectionMTAsyncConnectionObserverInvoker")]
	public interface IMtAsyncConnectionMTAsyncConnectionObserver : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.connection']/interface[@name='MtAsyncConnection.MTAsyncConnectionObserver']/method[@name='onConnectionStateChanged' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.glm100C.connection.MtAsyncConnection']]"
		[Register ("onConnectionStateChanged", "(Lcom/ixdalin/mtprotocol/glm100C/connection/MtAsyncConnection;)V", "GetOnConnectionStateChanged_Lcom_ixdalin_mtprotocol_glm100C_connection_MtAsyncConnection_Handler:Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncConnectionMTAsyncConnectionObserverInvoker, MtProtocolLib")]
		void OnConnectionStateChanged (global::Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncConnection p0);

	}
}
