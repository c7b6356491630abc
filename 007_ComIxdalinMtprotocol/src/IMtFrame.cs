using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtFrame']"
	[Register ("com/ixdalin/mtprotocol/MtFrame", "", "Com.Ixdalin.Mtprotocol.IMtFrameInvoker")]
	public interface IMtFrame : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol']/interface[@name='MtFrame']/method[@name='getRawData' and count(parameter)=0]"
		[Register ("getRawData", "()[B", "GetGetRawDataHandler:Com.Ixdalin.Mtprotocol.IMtFrameInvoker, MtProtocolLib")]
		byte[] GetRawData ();

	}
}
