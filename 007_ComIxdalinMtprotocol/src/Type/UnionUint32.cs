/*
 * Binds the Java class UnionUint32, a subclass of the BitField binding, and exposes its four
 * object fields ui8Byte0 through ui8Byte3 as properties. Each getter reads the Java field by name
 * and JNI type and takes over the returned local reference. Each setter makes a temporary local
 * reference, stores it in the field and deletes it in a finally block. Lookups use this class's
 * own _members table, and the accessor and list behaviour are inherited from BitField.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Type {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionUint32']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/type/UnionUint32", DoNotGenerateAcw=true)]
	public class UnionUint32 : global::Com.Ixdalin.Mtprotocol.Type.Field.BitField {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionUint32']/field[@name='ui8Byte0']"
		[Register ("ui8Byte0")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui8Byte0 {
			// Reads ui8Byte0. TransferLocalRef hands the returned local reference to the wrapper,
			// so it is not leaked.
			get {
				const string __id = "ui8Byte0.Lcom/ixdalin/mtprotocol/type/field/Field;";
			try {
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
			// The local reference exists only for the SetValue call and is deleted in finally even
			// if that call throws. The Java field holds its own reference afterwards.
			set {
				const string __id = "ui8Byte0.Lcom/ixdalin/mtprotocol/type/field/Field;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
			} finally {
					JNIEnv.DeleteLocalRef (native_value);
			}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionUint32']/field[@name='ui8Byte1']"
		[Register ("ui8Byte1")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui8Byte1 {
			// Reads ui8Byte1 with the same reference handling as ui8Byte0.
			get {
				const string __id = "ui8Byte1.Lcom/ixdalin/mtprotocol/type/field/Field;";
			try {
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
			// Writes ui8Byte1, and the finally block frees the temporary local reference.
			set {
				const string __id = "ui8Byte1.Lcom/ixdalin/mtprotocol/type/field/Field;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
			} finally {
					JNIEnv.DeleteLocalRef (native_value);
			}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionUint32']/field[@name='ui8Byte2']"
		[Register ("ui8Byte2")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui8Byte2 {
			// Reads ui8Byte2 and wraps the result.
			get {
				const string __id = "ui8Byte2.Lcom/ixdalin/mtprotocol/type/field/Field;";
			try {
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
			// Writes ui8Byte2, and the finally block frees the temporary local reference.
			set {
				const string __id = "ui8Byte2.Lcom/ixdalin/mtprotocol/type/field/Field;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
			} finally {
					JNIEnv.DeleteLocalRef (native_value);
			}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionUint32']/field[@name='ui8Byte3']"
		[Register ("ui8Byte3")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui8Byte3 {
			// Reads ui8Byte3 and wraps the result.
			get {
				const string __id = "ui8Byte3.Lcom/ixdalin/mtprotocol/type/field/Field;";
			try {
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
			// Writes ui8Byte3, and the finally block frees the temporary local reference.
			set {
				const string __id = "ui8Byte3.Lcom/ixdalin/mtprotocol/type/field/Field;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
			} finally {
					JNIEnv.DeleteLocalRef (native_value);
			}
			}
		}

		/// <summary>
		/// JNI class handle of UnionUint32, reachable from other types in this assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Overrides BitField's table, so the four field IDs above are looked up on
			// UnionUint32.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object handle, and transfer decides who owns the reference.
		/// </summary>
		protected UnionUint32 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The JNI class name must match the Java class, because all four field lookups depend on
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/type/UnionUint32", typeof (UnionUint32));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionUint32']/constructor[@name='UnionUint32' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe UnionUint32 () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";
			// A handle that is already set means the Java object exists, so only the managed peer
			// is completed.
			if (Handle != IntPtr.Zero)
				return;
			
			try {
				// Creates the Java object for the runtime type, which can be a managed subclass of
				// UnionUint32.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// Takes over the local reference returned by the create call.
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor after SetHandle, so any callback during construction
				// finds this peer.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}
	}
}
