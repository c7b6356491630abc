/*
 * Lets managed code call a Java object that implements the Java interface
 * MtAsyncBLEConnection$MTAsyncBLEConnectionCallbackRecipient, and gives Java static entry points
 * into managed implementations of that interface. The constructor checks the handle against the
 * interface class. It then keeps a global reference to the object's own runtime class, which
 * serves as the threshold class and as the class on which method IDs are looked up. Outbound calls
 * resolve their method ID once per instance, pack arguments into a stack-allocated JValue array
 * and call JNIEnv.CallVoidMethod. Inbound n_ methods turn Java handles back into the managed peer
 * and arguments before dispatching.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Connection {
	[global::Android.Runtime.Register ("com/ixdalin/mtprotocol/glm100C/connection/MtAsyncBLEConnection$MTAsyncBLEConnectionCallbackRecipient", DoNotGenerateAcw=true)]
	internal class IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipientInvoker : global::Java.Lang.Object, IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient {
		/// <summary>
		/// Global reference owned by this instance; Dispose deletes and zeroes it, and the method
		/// ID lookups below need it to still be live.
		/// </summary>
		IntPtr class_ref;
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient GetObject(IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor takes the handle, so a handle of a foreign class throws
		/// InvalidCastException instead of producing a wrapper.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.ixdalin.mtprotocol.glm100C.connection.MtAsyncBLEConnection.MTAsyncBLEConnectionCallbackRecipient"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing the field keeps a second Dispose from deleting the same global reference
			// twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipientInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local reference from GetObjectClass is valid only in the current JNI frame, so
			// it is promoted to a global one and then freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		private static Delegate cb_onBLECharacteristicChanged_arrayB;
#pragma warning disable 0169
		/// <summary>
		/// Built on first request and cached in the static field, so later requests reuse the same
		/// delegate.
		/// </summary>
		static Delegate GetOnBLECharacteristicChanged_arrayBHandler ()
		{
			if (cb_onBLECharacteristicChanged_arrayB == null)
				cb_onBLECharacteristicChanged_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBLECharacteristicChanged_arrayB);
			return cb_onBLECharacteristicChanged_arrayB;
		}

		/// <summary>
		/// Java-to-managed path: the Java byte array is copied into a new managed array and the
		/// managed handler runs. The managed contents are then copied back, so changes the handler
		/// makes in place reach the Java caller; with no array the copy-back is skipped.
		/// </summary>
		static void n_OnBLECharacteristicChanged_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient __this = global::Java.Lang.Object.GetObject<IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnBLECharacteristicChanged (p0);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		IntPtr id_onBLECharacteristicChanged_arrayB;
		/// <summary>
		/// The array travels as a fresh Java copy made by NewArray, and after the call its contents
		/// are copied back into p0, so writes made on the Java side are visible to the caller; a
		/// null p0 leaves no local reference to free.
		/// </summary>
		public unsafe void OnBLECharacteristicChanged (byte[] p0)
		{
			if (id_onBLECharacteristicChanged_arrayB == IntPtr.Zero)
				id_onBLECharacteristicChanged_arrayB = JNIEnv.GetMethodID (class_ref, "onBLECharacteristicChanged", "([B)V");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_onBLECharacteristicChanged_arrayB, __args);
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		private static Delegate cb_onBLEWriteFinished_I;
#pragma warning disable 0169
		static Delegate GetOnBLEWriteFinished_IHandler ()
		{
			if (cb_onBLEWriteFinished_I == null)
				cb_onBLEWriteFinished_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnBLEWriteFinished_I);
			return cb_onBLEWriteFinished_I;
		}

		/// <summary>
		/// The int travels by value, so unlike the array callback nothing is copied back.
		/// </summary>
		static void n_OnBLEWriteFinished_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient __this = global::Java.Lang.Object.GetObject<IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnBLEWriteFinished (p0);
		}
#pragma warning restore 0169

		IntPtr id_onBLEWriteFinished_I;
		public unsafe void OnBLEWriteFinished (int p0)
		{
			if (id_onBLEWriteFinished_I == IntPtr.Zero)
				id_onBLEWriteFinished_I = JNIEnv.GetMethodID (class_ref, "onBLEWriteFinished", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onBLEWriteFinished_I, __args);
		}

		/// <summary>
		/// Supplies the interface class that Validate checks against and the managed type reported
		/// as ThresholdType.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/connection/MtAsyncBLEConnection$MTAsyncBLEConnectionCallbackRecipient", typeof (IMtAsyncBLEConnectionMTAsyncBLEConnectionCallbackRecipientInvoker));
	}
}
