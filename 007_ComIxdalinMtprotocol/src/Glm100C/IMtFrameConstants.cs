using System;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.Glm100C
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/interface[@name='MtFrameConstants']"
	// The constants themselves are in MtFrameConstants.
	[Register ("com/ixdalin/mtprotocol/glm100C/MtFrameConstants", "", "Com.Ixdalin.Mtprotocol.Glm100C.IMtFrameConstantsInvoker")]
	public interface IMtFrameConstants : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{
	}
}
