using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Connection
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.connection']/interface[@name='MtAsyncBLEConnection']"
	[Register ("com/ixdalin/mtprotocol/glm100C/connection/MtAsyncBLEConnection", "", "Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncBLEConnectionInvoker")]
	public interface IMtAsyncBLEConnection : global::Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncConnection, global::Com.Ixdalin.Mtprotocol.IMtConnection
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.connection']/interface[@name='MtAsyncBLEConnection']/method[@name='addCallbackRecipient' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.glm100C.connection.MtAsyncBLEConnection.MTAsyncBLEConnectionCallbackRecipient']]"
		[Register ("addCallbackRecipient", "(Lcom/ixdalin/mtprotocol/glm100C/connection/MtAsyncBLEConnection$MTAsyncBLEConnectionCallbackRecipient;)V", "GetAddCallbackRecipient_Lcom_ixdalin_mtprotocol_glm100C_connection_MtAsyncBLEConnection_MTAsyncBLEConnectionCallbackRecipient_Handler:Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncBLEConnectionInvoker, MtProtocolLib")]
		void AddCallbackRecipient (global::Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.connection']/interface[@name='MtAsyncBLEConnection']/method[@name='removeCallbackRecipient' and count(parameter)=1 and parameter[1][@type='com.ixdalin.mtprotocol.glm100C.connection.MtAsyncBLEConnection.MTAsyncBLEConnectionCallbackRecipient']]"
		[Register ("removeCallbackRecipient", "(Lcom/ixdalin/mtprotocol/glm100C/connection/MtAsyncBLEConnection$MTAsyncBLEConnectionCallbackRecipient;)V", "GetRemoveCallbackRecipient_Lcom_ixdalin_mtprotocol_glm100C_connection_MtAsyncBLEConnection_MTAsyncBLEConnectionCallbackRecipient_Handler:Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncBLEConnectionInvoker, MtProtocolLib")]
		void RemoveCallbackRecipient (global::Com.Ixdalin.Mtprotocol.Glm100C.Connection.IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient p0);

	}
}
