/*
 * Gives the runtime a concrete type for wrapping a Java MtBaseFrame object in managed code, since
 * MtBaseFrame itself is abstract. It adds no behaviour, and every call runs through the inherited
 * members into Java.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Frame {
	/// <summary>
	/// <para>Base class for hanlding of all kind of MtFrame handling</para>
	/// </summary>
	/// <java-name>
	/// com/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame
	/// </java-name>
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame", DoNotGenerateAcw=true)]
	internal class MtBaseFrameInvoker : MtBaseFrame {
		/// <summary>
		/// Called by the runtime with the Java object's handle; transfer says whether the reference
		/// is taken over.
		/// </summary>
		public MtBaseFrameInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// This table is keyed to the same Java class but to MtBaseFrameInvoker, so lookups made on
		/// an invoker instance resolve against this type.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/frame/MtBaseFrame", typeof (MtBaseFrameInvoker));
	}
}
