/*
 * Declares a managed view of a Java connection interface that extends IMtConnection with a
 * readable integer state and with observer registration. An observer implementing
 * IMtAsyncConnectionMTAsyncConnectionObserver exposes OnConnectionStateChanged, which takes the
 * connection itself as its argument. Each Register attribute ties a member to a Java method name,
 * a JNI signature and the invoker type that handles the member. This lets a Java object that
 * implements the interface be called from C#.
 */
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Connection
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.connection']/interface[@name='MtAsyncConnection']"
	[Register ("com/ixdalin/mtprotocol/glm100C/connection/MtAsyncConnection", "", "Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncConnectionInvoker")]
	public interface IMtAsyncConnection : global::Com.Ixdalin.Mtprotocol.IMtConnection
	{

		/// <summary>
		/// Read-only, and bound to the Java getState method with signature ()I, so it is a plain
		/// 32-bit int. What each value means is not defined by this interface.
		/// </summary>
		int State {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.connection']/interface[@name='MtAsyncConnection']/method[@name='getState' and count(parameter)=0]"
			[Register ("getState", "()I", "GetGetStateHandler:Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncConnectionInvoker, MtProtocolLib")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.connection']/interface[@name='MtAsyncConnection']/method[@name='addObserver' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.glm100C.connection.MtAsyncConnection.MTAsyncConnectionObserver']]"
		[Register ("addObserver", "(Lcom/ixdalin/mtprotocol/glm100C/connection/MtAsyncConnection$MTAsyncConnectionObserver;)V", "GetAddObserver_Lcom_ixdalin_mtprotocol_glm100C_connection_MtAsyncConnection_MTAsyncConnectionObserver_Handler:Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncConnectionInvoker, MtProtocolLib")]
		void AddObserver (global::Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncConnectionMTAsyncConnectionObserver p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.connection']/interface[@name='MtAsyncConnection']/method[@name='removeObserver' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.glm100C.connection.MtAsyncConnection.MTAsyncConnectionObserver']]"
		[Register ("removeObserver", "(Lcom/ixdalin/mtprotocol/glm100C/connection/MtAsyncConnection$MTAsyncConnectionObserver;)V", "GetRemoveObserver_Lcom_ixdalin_mtprotocol_glm100C_connection_MtAsyncConnection_MTAsyncConnectionObserver_Handler:Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncConnectionInvoker, MtProtocolLib")]
		void RemoveObserver (global::Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncConnectionMTAsyncConnectionObserver p0);

	}
}
