/*
 * Binds a two-value Java enum of device roles, RoleMaster and RoleSlave, to .NET. Each role
 * property reads the Java static field on every access and wraps the returned reference. ValueOf
 * and Values call the Java enum's static methods. All lookups go through the shared _members table
 * bound to the nested Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.DeviceRole']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/MtFrameConstants$DeviceRole", DoNotGenerateAcw=true)]
	public sealed class MtFrameConstantsDeviceRole : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.DeviceRole']/field[@name='ROLE_MASTER']"
		[global::Android.Runtime.Register ("ROLE_MASTER")]
		public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsDeviceRole RoleMaster {
			get {
				// The field id is the Java field name, a dot, then its JNI type signature. The
				// local reference returned by the read is handed to GetObject, which takes
				// ownership of it.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsDeviceRole>(_members.StaticFields.GetObjectValue ("ROLE_MASTER.Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$DeviceRole;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.DeviceRole']/field[@name='ROLE_SLAVE']"
		[global::Android.Runtime.Register ("ROLE_SLAVE")]
		public static global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsDeviceRole RoleSlave {
			get {
				// Same lookup as RoleMaster. Nothing is cached, so each read costs a JNI field
				// access.
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsDeviceRole>(_members.StaticFields.GetObjectValue ("ROLE_SLAVE.Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$DeviceRole;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Handle of the Java enum class resolved from the registered name, the same handle
		/// ThresholdClass returns below.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so wrappers are only made around existing Java constants; .NET code cannot
		/// create a new role.
		/// </summary>
		internal MtFrameConstantsDeviceRole (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.DeviceRole']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$DeviceRole;", "")]
		public static new unsafe global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsDeviceRole ValueOf (string p0)
		{
			// The name is copied into a new Java string whose local reference must be freed. The
			// finally block does that whether or not valueOf throws.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$DeviceRole;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Java's valueOf accepts only an exact constant name, such as ROLE_MASTER, and
				// throws for any other, including the managed name RoleMaster.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsDeviceRole> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C']/class[@name='MtFrameConstants.DeviceRole']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$DeviceRole;", "")]
		public static new unsafe global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsDeviceRole[] Values ()
		{
			const string __id = "values.()[Lcom/ixdalin/mtprotocol/glm100C/MtFrameConstants$DeviceRole;";
			try {
				// The Java array reference is handed over and converted into a managed array of
				// wrappers, in the Java enum's declaration order.
				return (global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsDeviceRole[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Ixdalin.Mtprotocol.Glm100C.MtFrameConstantsDeviceRole));
			} finally {
			}
		}

		/// <summary>
		/// The $ in the name marks DeviceRole as a class nested in the Java MtFrameConstants type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/MtFrameConstants$DeviceRole", typeof (MtFrameConstantsDeviceRole));
	}
}
