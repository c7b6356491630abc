/*
 * Binds the Java class UnionUint16, a subclass of the BitField binding, and exposes its two object
 * fields ui8LSB and ui8MSB as properties. Each property reads or writes the Java field directly by
 * name and JNI type through _members. Along the way it converts between JNI references and managed
 * Field wrappers. Byte, Short, Long, Value and list behaviour are inherited from BitField.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Type {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionUint16']"
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/type/UnionUint16", DoNotGenerateAcw=true)]
	public class UnionUint16 : global::Com.Ixdalin.Mtprotocol.Type.Field.BitField {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionUint16']/field[@name='ui8LSB']"
		[Register ("ui8LSB")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui8LSB {
			// Reads the ui8LSB field, which returns a local reference. GetObject with
			// TransferLocalRef takes over that reference, so the caller has nothing to free.
			get {
				const string __id = "ui8LSB.Lcom/ixdalin/mtprotocol/type/field/Field;";
			try {
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
			// Builds a local reference to the value just for the JNI call. The finally block
			// deletes it even if SetValue throws, while the Java field keeps its own reference to
			// the object.
			set {
				const string __id = "ui8LSB.Lcom/ixdalin/mtprotocol/type/field/Field;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
			} finally {
					JNIEnv.DeleteLocalRef (native_value);
			}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionUint16']/field[@name='ui8MSB']"
		[Register ("ui8MSB")]
		public global::Com.Ixdalin.Mtprotocol.Type.Field.Field Ui8MSB {
			// Reads ui8MSB with the same ownership handling as the ui8LSB getter.
			get {
				const string __id = "ui8MSB.Lcom/ixdalin/mtprotocol/type/field/Field;";
			try {
					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					return global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Type.Field.Field>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
			// Writes ui8MSB and frees the temporary local reference in finally.
			set {
				const string __id = "ui8MSB.Lcom/ixdalin/mtprotocol/type/field/Field;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
			} finally {
					JNIEnv.DeleteLocalRef (native_value);
			}
			}
		}

		/// <summary>
		/// JNI class handle of UnionUint16, reachable within this assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns this class's own table, so field lookups resolve against UnionUint16 and not
			// BitField.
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
		/// Wraps an existing Java object when the runtime hands one to .NET.
		/// </summary>
		protected UnionUint16 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The class name in this table is what lets the ui8LSB and ui8MSB field IDs be found.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/type/UnionUint16", typeof (UnionUint16));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.type']/class[@name='UnionUint16']/constructor[@name='UnionUint16' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe UnionUint16 () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";
			// Skips creating a Java object when the Java side is already constructing this
			// instance.
			if (Handle != IntPtr.Zero)
				return;
			
			try {
				// The runtime type selects the Java peer class to construct, so a managed subclass
				// gets its own.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor after SetHandle, so callbacks made during construction
				// can find this peer.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}
	}
}
