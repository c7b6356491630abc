/*
 * Exposes static Java device queries to managed code. Parameterless queries are read-only
 * properties that call the Java getter on every read, with nothing cached on the managed side,
 * while queries with arguments are methods. String results are copied into managed strings and
 * their local references released, and booleans and the int come back directly. The ABI list is
 * converted to a managed string array. Argument strings and arrays are created as JNI local
 * references and freed in finally blocks.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {
	[Register ("com/pelvizo/utilcode/util/DeviceUtils", DoNotGenerateAcw=true)]
	public sealed class DeviceUtils : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/DeviceUtils", typeof (DeviceUtils));
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Internal wrapping constructor only, so managed code cannot create a DeviceUtils and can
		/// just call its static members.
		/// </summary>
		internal DeviceUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public static unsafe string AndroidID {
			[Register ("getAndroidID", "()Ljava/lang/String;", "")]
			get {
				// GetString copies the Java string, and with TransferLocalRef it also deletes the
				// returned local reference. Every string property below follows this pattern.
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getAndroidID.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public static unsafe bool IsAdbEnabled {
			[Register ("isAdbEnabled", "()Z", "")]
			get {
				// Boolean queries return the JNI value directly, with no reference to clean up.
				return _members.StaticMethods.InvokeBooleanMethod ("isAdbEnabled.()Z", null);
			}
		}

		public static unsafe bool IsDevelopmentSettingsEnabled {
			[Register ("isDevelopmentSettingsEnabled", "()Z", "")]
			get {
				return _members.StaticMethods.InvokeBooleanMethod ("isDevelopmentSettingsEnabled.()Z", null);
			}
		}

		public static unsafe bool IsDeviceRooted {
			[Register ("isDeviceRooted", "()Z", "")]
			get {
				return _members.StaticMethods.InvokeBooleanMethod ("isDeviceRooted.()Z", null);
			}
		}

		public static unsafe bool IsEmulator {
			[Register ("isEmulator", "()Z", "")]
			get {
				return _members.StaticMethods.InvokeBooleanMethod ("isEmulator.()Z", null);
			}
		}

		public static unsafe bool IsTablet {
			[Register ("isTablet", "()Z", "")]
			get {
				return _members.StaticMethods.InvokeBooleanMethod ("isTablet.()Z", null);
			}
		}

		public static unsafe string MacAddress {
			[Register ("getMacAddress", "()Ljava/lang/String;", "")]
			get {
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getMacAddress.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public static unsafe string Manufacturer {
			[Register ("getManufacturer", "()Ljava/lang/String;", "")]
			get {
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getManufacturer.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public static unsafe string Model {
			[Register ("getModel", "()Ljava/lang/String;", "")]
			get {
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getModel.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public static unsafe int SDKVersionCode {
			[Register ("getSDKVersionCode", "()I", "")]
			get {
				// Returned as a Java int, which maps onto int with no conversion.
				return _members.StaticMethods.InvokeInt32Method ("getSDKVersionCode.()I", null);
			}
		}

		public static unsafe string SDKVersionName {
			[Register ("getSDKVersionName", "()Ljava/lang/String;", "")]
			get {
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getSDKVersionName.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public static unsafe string UniqueDeviceId {
			[Register ("getUniqueDeviceId", "()Ljava/lang/String;", "")]
			get {
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("getUniqueDeviceId.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}


		[Register ("getABIs", "()[Ljava/lang/String;", "")]
		public static unsafe string[] GetABIs ()
		{
			// Converts the Java String array element by element into a new managed string array
			// and releases the local reference. The cast is needed because GetArray returns a
			// general Array.
			return (string[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("getABIs.()[Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		/// <summary>
		/// Because of params, GetMacAddress() with no arguments passes an empty array and calls the
		/// array overload of getMacAddress, not the parameterless getter behind MacAddress.
		/// GetMacAddress("a", "b") sends a two-element Java array.
		/// </summary>
		[Register ("getMacAddress", "([Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetMacAddress (params string[] excepts)
		{
			// Copies the managed array into a new Java String array held as a local reference.
			IntPtr native_excepts = JNIEnv.NewArray (excepts);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_excepts);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getMacAddress.([Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (excepts != null) {
					// Writes the Java array's contents back into excepts, so any element the Java
					// method replaced is visible to the caller, and then frees the array. A null
					// excepts leaves nothing to copy or free.
					JNIEnv.CopyArray (native_excepts, excepts);
					JNIEnv.DeleteLocalRef (native_excepts);
				}
				GC.KeepAlive (excepts);
			}
		}

		[Register ("getUniqueDeviceId", "(Z)Ljava/lang/String;", "")]
		public static unsafe string GetUniqueDeviceId (bool useCache)
		{
			// No finally block is needed, because a bool argument creates no JNI reference.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (useCache);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("getUniqueDeviceId.(Z)Ljava/lang/String;", __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("getUniqueDeviceId", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetUniqueDeviceId (string prefix)
		{
			IntPtr native_prefix = JNIEnv.NewString (prefix);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_prefix);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getUniqueDeviceId.(Ljava/lang/String;)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_prefix);
			}
		}

		[Register ("getUniqueDeviceId", "(Ljava/lang/String;Z)Ljava/lang/String;", "")]
		public static unsafe string GetUniqueDeviceId (string prefix, bool useCache)
		{
			// The Java overload is chosen by the full signature string, so prefix and useCache
			// must stay in this order.
			IntPtr native_prefix = JNIEnv.NewString (prefix);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_prefix);
				__args [1] = new JniArgumentValue (useCache);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getUniqueDeviceId.(Ljava/lang/String;Z)Ljava/lang/String;", __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_prefix);
			}
		}

		[Register ("isSameDevice", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsSameDevice (string uniqueDeviceId)
		{
			// The ID string is a local reference freed in finally, while the boolean result needs
			// no cleanup.
			IntPtr native_uniqueDeviceId = JNIEnv.NewString (uniqueDeviceId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_uniqueDeviceId);
				return _members.StaticMethods.InvokeBooleanMethod ("isSameDevice.(Ljava/lang/String;)Z", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_uniqueDeviceId);
			}
		}

	}
}
