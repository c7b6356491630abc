/*
 * Exposes a Java network utility class to .NET through JNI. Each network query of the outer class
 * builds a 'name.signature' key, packs its arguments into a stack buffer and calls the Java static
 * method through the shared _members lookup cache, then turns the result into a .NET string, bool
 * or peer object. Listener and consumer arguments travel as raw handles, with IntPtr.Zero standing
 * for null, and stay reachable until the call returns; string arguments become local references
 * freed in finally. Nested types wrap the listener interface, with an invoker for Java-side
 * implementations, plus a broadcast receiver, the NetworkType enum and a scan-results holder.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']"
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/NetworkUtils", DoNotGenerateAcw=true)]
	public sealed partial class NetworkUtils : global::Java.Lang.Object {
		/// <summary>
		/// Lazily resolves and caches the Java class and its method and field IDs, keyed by the
		/// 'name.signature' strings below; every static call in this class goes through it, so a
		/// key that does not match the Java declaration exactly fails when that member is first
		/// looked up, not at startup.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/NetworkUtils", typeof (NetworkUtils));

		/// <summary>
		/// Raw handle of the Java class object owned by the cache; 'new' hides the inherited member
		/// of the same name, and the cache keeps ownership, so the handle is only read here, never
		/// deleted.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the base Java.Lang.Object machinery at this type's cache, so instance calls and
		/// type checks resolve against this Java class rather than a base class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and .NET type this peer binds at;
		/// the runtime compares them with the actual object when choosing how to call into Java.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Activation constructor: wraps an existing Java reference when one crosses into .NET;
		/// transfer tells the base whether to take over the given reference or leave it with the
		/// caller.
		/// </summary>
		internal NetworkUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getBroadcastIpAddress' and count(parameter)=0]"
		public static unsafe string BroadcastIpAddress {
			[Register ("getBroadcastIpAddress", "()Ljava/lang/String;", "")]
			get {
				// Key format is the Java method name, a dot, then the JNI signature;
				// '()Ljava/lang/String;' means no parameters and a String result.
				const string __id = "getBroadcastIpAddress.()Ljava/lang/String;";
		
				// A null argument pointer matches the empty parameter list; the result is a local
				// reference that this getter must release.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetString copies the Java characters into a .NET string and, because of
				// TransferLocalRef, deletes the local reference; a Java null result gives a null
				// .NET string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getGatewayByWifi' and count(parameter)=0]"
		public static unsafe string GatewayByWifi {
			[Register ("getGatewayByWifi", "()Ljava/lang/String;", "")]
			get {
				// Same shape as BroadcastIpAddress: a fresh Java call on every read, with no value
				// cached on the .NET side.
				const string __id = "getGatewayByWifi.()Ljava/lang/String;";
		
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef matters here: with DoNotTransfer the local reference would stay
				// allocated until the thread returns to Java.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getIpAddressByWifi' and count(parameter)=0]"
		public static unsafe string IpAddressByWifi {
			[Register ("getIpAddressByWifi", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getIpAddressByWifi.()Ljava/lang/String;";
		
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Each read crosses JNI again, so a caller reading this value in a loop pays one
				// Java call per read.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isAvailable' and count(parameter)=0]"
		public static unsafe bool IsAvailable {
			[Register ("isAvailable", "()Z", "")]
			get {
				const string __id = "isAvailable.()Z";
		
				// InvokeBooleanMethod returns the jboolean already converted to bool, so no JNI
				// reference is created and nothing needs releasing or keeping alive.
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isAvailableByDns' and count(parameter)=0]"
		public static unsafe bool IsAvailableByDns {
			[Register ("isAvailableByDns", "()Z", "")]
			get {
				// This no-argument property and InvokeIsAvailableByDns(string) bind two Java
				// overloads that share the name isAvailableByDns; the signature part of the key is
				// what tells them apart.
				const string __id = "isAvailableByDns.()Z";
		
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isAvailableByPing' and count(parameter)=0]"
		public static unsafe bool IsAvailableByPing {
			[Register ("isAvailableByPing", "()Z", "")]
			get {
				// The key differs from InvokeIsAvailableByPing's only in its signature, '()Z'
				// against '(Ljava/lang/String;)Z'.
				const string __id = "isAvailableByPing.()Z";
		
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isConnected' and count(parameter)=0]"
		public static unsafe bool IsConnected {
			[Register ("isConnected", "()Z", "")]
			get {
				const string __id = "isConnected.()Z";
		
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isMobileData' and count(parameter)=0]"
		public static unsafe bool IsMobileData {
			[Register ("isMobileData", "()Z", "")]
			get {
				const string __id = "isMobileData.()Z";
		
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isWifiAvailable' and count(parameter)=0]"
		public static unsafe bool IsWifiAvailable {
			[Register ("isWifiAvailable", "()Z", "")]
			get {
				const string __id = "isWifiAvailable.()Z";
		
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isWifiConnected' and count(parameter)=0]"
		public static unsafe bool IsWifiConnected {
			[Register ("isWifiConnected", "()Z", "")]
			get {
				const string __id = "isWifiConnected.()Z";
		
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getMobileDataEnabled' and count(parameter)=0]"
		public static unsafe bool MobileDataEnabled {
			[Register ("getMobileDataEnabled", "()Z", "")]
			get {
				// Read-only here: only the Java getter getMobileDataEnabled is bound, unlike
				// WifiEnabled, which pairs a getter with setWifiEnabled.
				const string __id = "getMobileDataEnabled.()Z";
		
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getNetMaskByWifi' and count(parameter)=0]"
		public static unsafe string NetMaskByWifi {
			[Register ("getNetMaskByWifi", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getNetMaskByWifi.()Ljava/lang/String;";
		
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getNetworkOperatorName' and count(parameter)=0]"
		public static unsafe string NetworkOperatorName {
			[Register ("getNetworkOperatorName", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getNetworkOperatorName.()Ljava/lang/String;";
		
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getSSID' and count(parameter)=0]"
		public static unsafe string SSID {
			[Register ("getSSID", "()Ljava/lang/String;", "")]
			get {
				// Whatever text Java returns is passed through unchanged; no trimming or unquoting
				// happens on the .NET side.
				const string __id = "getSSID.()Ljava/lang/String;";
		
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getServerAddressByWifi' and count(parameter)=0]"
		public static unsafe string ServerAddressByWifi {
			[Register ("getServerAddressByWifi", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getServerAddressByWifi.()Ljava/lang/String;";
		
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getWifiEnabled' and count(parameter)=0]"
		public static unsafe bool WifiEnabled {
			[Register ("getWifiEnabled", "()Z", "")]
			get {
				// The property pairs two Java static methods: getWifiEnabled for reads and
				// setWifiEnabled for writes.
				const string __id = "getWifiEnabled.()Z";
		
				return _members.StaticMethods.InvokeBooleanMethod (__id, null);
			}

			[Register ("setWifiEnabled", "(Z)V", "")]
			set {
				const string __id = "setWifiEnabled.(Z)V";
				// One stack slot per parameter in the signature '(Z)V'; the buffer lives only for
				// this call, which is enough because the call reads it before returning.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// value here is the incoming bool, stored as a jboolean.
				__args [0] = new JniArgumentValue (value);
				// Unlike the getters, the setter passes __args instead of null, because its
				// signature declares one parameter.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getWifiScanResult' and count(parameter)=0]"
		public static unsafe global::Com.Pelvizo.Utilcode.Util.NetworkUtils.WifiScanResults WifiScanResult {
			[Register ("getWifiScanResult", "()Lcom/pelvizo/utilcode/util/NetworkUtils$WifiScanResults;", "")]
			get {
				const string __id = "getWifiScanResult.()Lcom/pelvizo/utilcode/util/NetworkUtils$WifiScanResults;";
		
				// GetObject reuses the .NET peer already registered for this Java object if there
				// is one, otherwise builds a WifiScanResults through its internal (IntPtr,
				// JniHandleOwnership) constructor; a Java null gives null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.WifiScanResults> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='addOnWifiChangedConsumer' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;android.net.wifi.ScanResult&gt;']]"
		[Register ("addOnWifiChangedConsumer", "(Lcom/pelvizo/utilcode/util/Utils$Consumer;)V", "")]
		public static unsafe void AddOnWifiChangedConsumer (global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			const string __id = "addOnWifiChangedConsumer.(Lcom/pelvizo/utilcode/util/Utils$Consumer;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Casting the interface to Java.Lang.Object reads its JNI handle, so the consumer
				// must derive from Java.Lang.Object or the cast throws InvalidCastException; null
				// is sent as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) consumer) == null ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps the managed consumer reachable until the native call returns, so the GC
				// cannot finalize it and release the handle copied into __args while Java may
				// still be reading it.
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getDomainAddress' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getDomainAddress", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string GetDomainAddress (string domain)
		{
			const string __id = "getDomainAddress.(Ljava/lang/String;)Ljava/lang/String;";
			// NewString creates a Java string as a local reference owned by this method; a null
			// domain gives IntPtr.Zero, which Java receives as null.
			IntPtr native_domain = JNIEnv.NewString (domain);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_domain);
				// InvokeObjectMethod reads the domain from slot 0 while native_domain is still
				// alive; it is deleted only afterwards in finally.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when the Java call throws, so repeated calls cannot exhaust the
				// thread's limited local reference table.
				JNIEnv.DeleteLocalRef (native_domain);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getDomainAddressAsync' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;java.lang.String&gt;']]"
		[Register ("getDomainAddressAsync", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.Utils.Task GetDomainAddressAsync (string domain, global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// In this signature the parentheses list two parameters, a String and a
			// Utils$Consumer, in call order, and the part after them gives a Utils$Task result;
			// the string follows GetDomainAddress's local-reference handling and the consumer
			// AddOnWifiChangedConsumer's handle handling.
			const string __id = "getDomainAddressAsync.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;";
			IntPtr native_domain = JNIEnv.NewString (domain);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_domain);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) consumer) == null ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned Task is wrapped or reused as a peer exactly like WifiScanResult; a
				// Java null gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.Utils.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both cleanups run on success and on exception: the domain's local reference is
				// freed and the consumer stays reachable up to this point.
				JNIEnv.DeleteLocalRef (native_domain);
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getIPAddress' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("getIPAddress", "(Z)Ljava/lang/String;", "")]
		public static unsafe string GetIPAddress (bool useIPv4)
		{
			const string __id = "getIPAddress.(Z)Ljava/lang/String;";
			// No try/finally here: a bool argument creates no JNI reference, and there is no
			// object argument to keep alive.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (useIPv4);
			// The returned string is converted and its local reference dropped, as in
			// BroadcastIpAddress.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getIPAddressAsync' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;java.lang.String&gt;']]"
		[Register ("getIPAddressAsync", "(ZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.Utils.Task GetIPAddressAsync (bool useIPv4, global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Same pattern as GetIPAddress plus a consumer handle in the second slot; only the
			// consumer needs KeepAlive, since the bool creates no reference.
			const string __id = "getIPAddressAsync.(ZLcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (useIPv4);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) consumer) == null ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.Utils.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='getNetworkType' and count(parameter)=0]"
		[Register ("getNetworkType", "()Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType GetNetworkType ()
		{
			const string __id = "getNetworkType.()Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;";
			// No arguments, so the argument pointer is null; the enum constant comes back as a
			// local reference.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// Returns the NetworkType peer for the Java constant, or null when Java returns null.
			return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='is4G' and count(parameter)=0]"
		[Register ("is4G", "()Z", "")]
		public static unsafe bool Is4G ()
		{
			// Is4G and Is5G each make their own Java call; nothing is cached between them.
			const string __id = "is4G.()Z";
			return _members.StaticMethods.InvokeBooleanMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='is5G' and count(parameter)=0]"
		[Register ("is5G", "()Z", "")]
		public static unsafe bool Is5G ()
		{
			const string __id = "is5G.()Z";
			return _members.StaticMethods.InvokeBooleanMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isAvailableAsync' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;java.lang.Boolean&gt;']]"
		[Register ("isAvailableAsync", "(Lcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.Utils.Task IsAvailableAsync (global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			const string __id = "isAvailableAsync.(Lcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) consumer) == null ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.Utils.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isAvailableByDns' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isAvailableByDns", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool InvokeIsAvailableByDns (string domain)
		{
			// Named InvokeIsAvailableByDns because C# forbids a method sharing its name with the
			// IsAvailableByDns property; the key's '(Ljava/lang/String;)Z' selects the Java
			// overload taking a domain.
			const string __id = "isAvailableByDns.(Ljava/lang/String;)Z";
			IntPtr native_domain = JNIEnv.NewString (domain);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_domain);
				// Returning from inside try still runs finally, so the string reference is freed
				// after the boolean has been read.
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_domain);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isAvailableByDnsAsync' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;java.lang.Boolean&gt;']]"
		[Register ("isAvailableByDnsAsync", "(Lcom/pelvizo/utilcode/util/Utils$Consumer;)V", "")]
		public static unsafe void IsAvailableByDnsAsync (global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Its signature ends in 'V', so this one-argument overload returns nothing, unlike the
			// two-argument overload, which returns a Task.
			const string __id = "isAvailableByDnsAsync.(Lcom/pelvizo/utilcode/util/Utils$Consumer;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) consumer) == null ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				// InvokeVoidMethod returns nothing to convert, so KeepAlive is the only cleanup.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isAvailableByDnsAsync' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;java.lang.Boolean&gt;']]"
		[Register ("isAvailableByDnsAsync", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.Utils.Task IsAvailableByDnsAsync (string domain, global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Two-argument overload: the domain string and the consumer share one two-slot buffer,
			// in the order of the Java signature.
			const string __id = "isAvailableByDnsAsync.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;";
			IntPtr native_domain = JNIEnv.NewString (domain);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_domain);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) consumer) == null ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.Utils.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_domain);
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isAvailableByPing' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isAvailableByPing", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool InvokeIsAvailableByPing (string ip)
		{
			// Renamed for the same reason as InvokeIsAvailableByDns: the IsAvailableByPing
			// property already uses that name.
			const string __id = "isAvailableByPing.(Ljava/lang/String;)Z";
			IntPtr native_ip = JNIEnv.NewString (ip);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_ip);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_ip);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isAvailableByPingAsync' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;java.lang.Boolean&gt;']]"
		[Register ("isAvailableByPingAsync", "(Lcom/pelvizo/utilcode/util/Utils$Consumer;)V", "")]
		public static unsafe void IsAvailableByPingAsync (global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Like the one-argument IsAvailableByDnsAsync, this overload's Java method returns
			// void, so no Task is handed back.
			const string __id = "isAvailableByPingAsync.(Lcom/pelvizo/utilcode/util/Utils$Consumer;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) consumer) == null ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isAvailableByPingAsync' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;java.lang.Boolean&gt;']]"
		[Register ("isAvailableByPingAsync", "(Ljava/lang/String;Lcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.Utils.Task IsAvailableByPingAsync (string ip, global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Argument order matters: slot 0 must be the ip string and slot 1 the consumer,
			// matching the signature; swapping them would pass Java a handle of the wrong type.
			const string __id = "isAvailableByPingAsync.(Ljava/lang/String;Lcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;";
			IntPtr native_ip = JNIEnv.NewString (ip);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_ip);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) consumer) == null ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.Utils.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_ip);
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isRegisteredNetworkStatusChangedListener' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.NetworkUtils.OnNetworkStatusChangedListener']]"
		[Register ("isRegisteredNetworkStatusChangedListener", "(Lcom/pelvizo/utilcode/util/NetworkUtils$OnNetworkStatusChangedListener;)Z", "")]
		public static unsafe bool IsRegisteredNetworkStatusChangedListener (global::Com.Pelvizo.Utilcode.Util.NetworkUtils.IOnNetworkStatusChangedListener listener)
		{
			// Queries by handle, so the answer concerns the very Java object behind this listener;
			// for a .NET listener that is its Java peer.
			const string __id = "isRegisteredNetworkStatusChangedListener.(Lcom/pelvizo/utilcode/util/NetworkUtils$OnNetworkStatusChangedListener;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) listener) == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				// The boolean is returned straight from inside try; KeepAlive still runs in
				// finally afterwards.
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='isWifiAvailableAsync' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;java.lang.Boolean&gt;']]"
		[Register ("isWifiAvailableAsync", "(Lcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;", "")]
		public static unsafe global::Com.Pelvizo.Utilcode.Util.Utils.Task IsWifiAvailableAsync (global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Mirrors IsAvailableAsync: a single consumer argument and a Task result.
			const string __id = "isWifiAvailableAsync.(Lcom/pelvizo/utilcode/util/Utils$Consumer;)Lcom/pelvizo/utilcode/util/Utils$Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) consumer) == null ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.Utils.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='openWirelessSettings' and count(parameter)=0]"
		[Register ("openWirelessSettings", "()V", "")]
		public static unsafe void OpenWirelessSettings ()
		{
			// No arguments and no result; the null pointer stands for the empty argument list.
			const string __id = "openWirelessSettings.()V";
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='registerNetworkStatusChangedListener' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.NetworkUtils.OnNetworkStatusChangedListener']]"
		[Register ("registerNetworkStatusChangedListener", "(Lcom/pelvizo/utilcode/util/NetworkUtils$OnNetworkStatusChangedListener;)V", "")]
		public static unsafe void RegisterNetworkStatusChangedListener (global::Com.Pelvizo.Utilcode.Util.NetworkUtils.IOnNetworkStatusChangedListener listener)
		{
			// Register, IsRegistered and Unregister all pass the listener's handle the same way,
			// so Java sees one object across the three calls as long as the same .NET instance is
			// used.
			const string __id = "registerNetworkStatusChangedListener.(Lcom/pelvizo/utilcode/util/NetworkUtils$OnNetworkStatusChangedListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A listener not derived from Java.Lang.Object makes this cast throw
				// InvalidCastException before any Java call is made.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) listener) == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (listener);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='removeOnWifiChangedConsumer' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.Utils.Consumer&lt;android.net.wifi.ScanResult&gt;']]"
		[Register ("removeOnWifiChangedConsumer", "(Lcom/pelvizo/utilcode/util/Utils$Consumer;)V", "")]
		public static unsafe void RemoveOnWifiChangedConsumer (global::Com.Pelvizo.Utilcode.Util.Utils.IConsumer consumer)
		{
			// Counterpart to AddOnWifiChangedConsumer with the same handle passing; KeepAlive
			// below holds the consumer until Java has returned.
			const string __id = "removeOnWifiChangedConsumer.(Lcom/pelvizo/utilcode/util/Utils$Consumer;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) consumer) == null ? IntPtr.Zero : ((global::Java.Lang.Object) consumer).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (consumer);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils']/method[@name='unregisterNetworkStatusChangedListener' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.NetworkUtils.OnNetworkStatusChangedListener']]"
		[Register ("unregisterNetworkStatusChangedListener", "(Lcom/pelvizo/utilcode/util/NetworkUtils$OnNetworkStatusChangedListener;)V", "")]
		public static unsafe void UnregisterNetworkStatusChangedListener (global::Com.Pelvizo.Utilcode.Util.NetworkUtils.IOnNetworkStatusChangedListener listener)
		{
			// Counterpart to RegisterNetworkStatusChangedListener; null is passed as IntPtr.Zero
			// like every other object argument here.
			const string __id = "unregisterNetworkStatusChangedListener.(Lcom/pelvizo/utilcode/util/NetworkUtils$OnNetworkStatusChangedListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) listener) == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (listener);
			}
		}
		// Metadata.xml XPath interface reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils.OnNetworkStatusChangedListener']"
		[Register ("com/pelvizo/utilcode/util/NetworkUtils$OnNetworkStatusChangedListener", "", "Com.Pelvizo.Utilcode.Util.NetworkUtils/IOnNetworkStatusChangedListenerInvoker")]
		public partial interface IOnNetworkStatusChangedListener : IJavaObject, IDisposable, IJavaPeerable {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils.OnNetworkStatusChangedListener']/method[@name='onConnected' and count(parameter)=1 and parameter[1][@type='com.pelvizo.utilcode.util.NetworkUtils.NetworkType']]"
			[Register ("onConnected", "(Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;)V", "GetOnConnected_Lcom_pelvizo_utilcode_util_NetworkUtils_NetworkType_Handler:Com.Pelvizo.Utilcode.Util.NetworkUtils/IOnNetworkStatusChangedListenerInvoker, AndroidUtilCodeLib")]
			void OnConnected (global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType p0);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils.OnNetworkStatusChangedListener']/method[@name='onDisconnected' and count(parameter)=0]"
			[Register ("onDisconnected", "()V", "GetOnDisconnectedHandler:Com.Pelvizo.Utilcode.Util.NetworkUtils/IOnNetworkStatusChangedListenerInvoker, AndroidUtilCodeLib")]
			void OnDisconnected ();

		}

		/// <summary>
		/// Wraps a Java object implementing the listener interface so .NET can call it as
		/// IOnNetworkStatusChangedListener; its static Get...Handler and n_ methods, named in the
		/// interface's Register connectors, are also how Java callbacks reach a .NET
		/// implementation.
		/// </summary>
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/NetworkUtils$OnNetworkStatusChangedListener", DoNotGenerateAcw=true)]
		internal class IOnNetworkStatusChangedListenerInvoker : global::Java.Lang.Object, IOnNetworkStatusChangedListener {
			/// <summary>
			/// Member cache keyed to the interface's Java name, used for the instance-of check and
			/// for ThresholdType.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/NetworkUtils$OnNetworkStatusChangedListener", typeof (IOnNetworkStatusChangedListenerInvoker));

			/// <summary>
			/// Per-instance global reference to the wrapped object's runtime class rather than the
			/// interface; method IDs are looked up on it, and Dispose deletes it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Handle of the interface class itself, owned by the cache; used only by Validate.
			/// </summary>
			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Unlike the other types here, answers with the object's own class, since the
			/// interface alone says nothing about the concrete Java class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Turns a raw handle into the interface, reusing an already registered peer for that
			/// Java object when there is one.
			/// </summary>
			public static IOnNetworkStatusChangedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IOnNetworkStatusChangedListener> (handle, transfer);
			}

			/// <summary>
			/// Called as the base-constructor argument, so it runs before any field is set.
			/// Example: a handle to a plain java.lang.Object fails IsInstanceOf and throws
			/// InvalidCastException naming 'java.lang.Object' as the source type.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.pelvizo.utilcode.util.NetworkUtils.OnNetworkStatusChangedListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Deleting only a non-zero reference and then zeroing it makes a second Dispose
				// skip the delete instead of freeing the same global reference twice.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnNetworkStatusChangedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference valid only for this call on this
				// thread; promoting it to a global reference keeps it usable by later OnConnected
				// and OnDisconnected calls, and the local one is freed right away.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// The static field caches one wrapped delegate for all instances and keeps it rooted
			/// while the JNI method registration points at it.
			/// </summary>
			static Delegate cb_onConnected_Lcom_pelvizo_utilcode_util_NetworkUtils_NetworkType_;
#pragma warning disable 0169
			/// <summary>
			/// Named in the connector of the interface's onConnected Register attribute; the
			/// runtime calls it when registering native methods for a .NET class implementing the
			/// listener.
			/// </summary>
			static Delegate GetOnConnected_Lcom_pelvizo_utilcode_util_NetworkUtils_NetworkType_Handler ()
			{
				if (cb_onConnected_Lcom_pelvizo_utilcode_util_NetworkUtils_NetworkType_ == null)
					cb_onConnected_Lcom_pelvizo_utilcode_util_NetworkUtils_NetworkType_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnConnected_Lcom_pelvizo_utilcode_util_NetworkUtils_NetworkType_);
				return cb_onConnected_Lcom_pelvizo_utilcode_util_NetworkUtils_NetworkType_;
			}

			static void n_OnConnected_Lcom_pelvizo_utilcode_util_NetworkUtils_NetworkType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				// Entry point called from Java: DoNotTransfer because these references belong to
				// the JNI call frame. The ! only silences nullable warnings, so a Java null
				// NetworkType arrives at OnConnected as null.
				global::Com.Pelvizo.Utilcode.Util.NetworkUtils.IOnNetworkStatusChangedListener __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.IOnNetworkStatusChangedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType p0 = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType> (native_p0, JniHandleOwnership.DoNotTransfer)!;
				__this.OnConnected (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID resolved on the first call and reused by later calls on this instance; it
			/// stays valid while class_ref keeps the class loaded.
			/// </summary>
			IntPtr id_onConnected_Lcom_pelvizo_utilcode_util_NetworkUtils_NetworkType_;
			public unsafe void OnConnected (global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType p0)
			{
				// Looked up on class_ref, the concrete class, so the resulting ID targets that
				// class's onConnected.
				if (id_onConnected_Lcom_pelvizo_utilcode_util_NetworkUtils_NetworkType_ == IntPtr.Zero)
					id_onConnected_Lcom_pelvizo_utilcode_util_NetworkUtils_NetworkType_ = JNIEnv.GetMethodID (class_ref, "onConnected", "(Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;)V");
				JValue* __args = stackalloc JValue [1];
				// p0 is passed by its JNI handle, so Java receives the same enum object the peer
				// wraps.
				__args [0] = new JValue (p0);
				// CallVoidMethod invokes onConnected on the wrapped object; a Java exception it
				// throws is raised in .NET.
				JNIEnv.CallVoidMethod  (Handle, id_onConnected_Lcom_pelvizo_utilcode_util_NetworkUtils_NetworkType_, __args);
			}

			/// <summary>
			/// Same caching as the onConnected delegate, for the no-argument onDisconnected
			/// callback.
			/// </summary>
			static Delegate cb_onDisconnected;
#pragma warning disable 0169
			static Delegate GetOnDisconnectedHandler ()
			{
				if (cb_onDisconnected == null)
					cb_onDisconnected = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnDisconnected);
				return cb_onDisconnected;
			}

			static void n_OnDisconnected (IntPtr jnienv, IntPtr native__this)
			{
				// Finds the .NET listener behind the Java object without taking over the
				// reference, then forwards the call.
				global::Com.Pelvizo.Utilcode.Util.NetworkUtils.IOnNetworkStatusChangedListener __this = global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.IOnNetworkStatusChangedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.OnDisconnected ();
			}
#pragma warning restore 0169

			IntPtr id_onDisconnected;
			public unsafe void OnDisconnected ()
			{
				// Lazily resolved on class_ref the same way as the onConnected ID.
				if (id_onDisconnected == IntPtr.Zero)
					id_onDisconnected = JNIEnv.GetMethodID (class_ref, "onDisconnected", "()V");
				// No argument buffer: the overload without arguments suits a '()V' method.
				JNIEnv.CallVoidMethod  (Handle, id_onDisconnected);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils.NetworkChangedReceiver']"
		[Register ("com/pelvizo/utilcode/util/NetworkUtils$NetworkChangedReceiver", DoNotGenerateAcw=true)]
		public sealed partial class NetworkChangedReceiver : global::Android.Content.BroadcastReceiver {
			/// <summary>
			/// Member cache for the receiver class; the instance calls below go through
			/// _members.InstanceMethods.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/NetworkUtils$NetworkChangedReceiver", typeof (NetworkChangedReceiver));

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Activation constructor used when an existing Java receiver is surfaced in .NET.
			/// </summary>
			internal NetworkChangedReceiver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils.NetworkChangedReceiver']/constructor[@name='NetworkUtils.NetworkChangedReceiver' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe NetworkChangedReceiver () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Stops here when the base constructor already bound a Java object, so no second
				// Java receiver is created for this peer.
				if (Handle != IntPtr.Zero)
					return;

				// Creation is split: StartCreateInstance produces the Java object for GetType(),
				// SetHandle ties it to this peer, and FinishCreateInstance completes construction
				// with the '()V' constructor, so the peer is linked before that step runs.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils.NetworkChangedReceiver']/method[@name='onReceive' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.content.Intent']]"
			[Register ("onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V", "")]
			public override unsafe void OnReceive (global::Android.Content.Context? context, global::Android.Content.Intent? intent)
			{
				// Forwards to the Java class's onReceive; InvokeAbstractVoidMethod dispatches
				// virtually on this object's Java class. A null context or intent is passed as
				// Java null.
				const string __id = "onReceive.(Landroid/content/Context;Landroid/content/Intent;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					__args [1] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					// Both arguments stay reachable until Java has returned, since only their
					// handles were copied into __args.
					GC.KeepAlive (context);
					GC.KeepAlive (intent);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils.NetworkType']"
		[Register ("com/pelvizo/utilcode/util/NetworkUtils$NetworkType", DoNotGenerateAcw=true)]
		public sealed class NetworkType : global::Java.Lang.Enum {
			/// <summary>
			/// Member cache for the Java enum class; the constants below are static fields read
			/// through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/NetworkUtils$NetworkType", typeof (NetworkType));

			[Register ("NETWORK_2G")]
			public static global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType Network2g {
				get {
					// Field key: the constant name, a dot, then the field's JNI type.
					const string __id = "NETWORK_2G.Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;";

					// Reads the Java static field on every access; nothing is cached on the .NET
					// side.
					var __v = _members.StaticFields.GetObjectValue (__id);
					// GetObject returns the registered peer for this constant when one exists,
					// else wraps it through the internal constructor.
					return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("NETWORK_3G")]
			public static global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType Network3g {
				get {
					const string __id = "NETWORK_3G.Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("NETWORK_4G")]
			public static global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType Network4g {
				get {
					const string __id = "NETWORK_4G.Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("NETWORK_5G")]
			public static global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType Network5g {
				get {
					// Same field-read pattern as Network2g; only the field name in the key
					// changes.
					const string __id = "NETWORK_5G.Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("NETWORK_ETHERNET")]
			public static global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType NetworkEthernet {
				get {
					const string __id = "NETWORK_ETHERNET.Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("NETWORK_NO")]
			public static global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType NetworkNo {
				get {
					const string __id = "NETWORK_NO.Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("NETWORK_UNKNOWN")]
			public static global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType NetworkUnknown {
				get {
					const string __id = "NETWORK_UNKNOWN.Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("NETWORK_WIFI")]
			public static global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType NetworkWifi {
				get {
					const string __id = "NETWORK_WIFI.Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Activation constructor used when GetObject wraps a constant or a value from ValueOf
			/// or Values.
			/// </summary>
			internal NetworkType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[Register ("valueOf", "(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;", "")]
			public static unsafe global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType ValueOf (string name)
			{
				// Java's enum valueOf rules apply: the name must equal a constant exactly, e.g.
				// "NETWORK_WIFI"; any other name makes the Java call throw
				// IllegalArgumentException, surfaced as a .NET exception.
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;";
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// A valid name returns the registered peer for that constant or a new wrapper
					// around it.
					return global::Java.Lang.Object.GetObject<global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Freed even when valueOf throws for an unknown name.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			[Register ("values", "()[Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;", "")]
			public static unsafe global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType[] Values ()
			{
				const string __id = "values.()[Lcom/pelvizo/utilcode/util/NetworkUtils$NetworkType;";
				// values() returns a new Java array holding every constant in declaration order.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray copies the elements into a .NET NetworkType[] and, because of
				// TransferLocalRef, deletes the array reference; the cast is needed because
				// GetArray returns Array.
				return (global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils.WifiScanResults']"
		[Register ("com/pelvizo/utilcode/util/NetworkUtils$WifiScanResults", DoNotGenerateAcw=true)]
		public sealed partial class WifiScanResults : global::Java.Lang.Object {
			/// <summary>
			/// Member cache for the scan-results holder; its list properties call Java instance
			/// getters and setters through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/NetworkUtils$WifiScanResults", typeof (WifiScanResults));

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Activation constructor used, for example, when WifiScanResult wraps the object Java
			/// returns.
			/// </summary>
			internal WifiScanResults (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils.WifiScanResults']/constructor[@name='NetworkUtils.WifiScanResults' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe WifiScanResults () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when the base constructor already bound a Java object; otherwise
				// creation runs in the same split steps as NetworkChangedReceiver's constructor.
				if (Handle != IntPtr.Zero)
					return;

				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils.WifiScanResults']/field[@name='allResults']"
			public unsafe global::System.Collections.Generic.IList<global::Android.Net.Wifi.ScanResult>? AllResults {
				[Register ("getAllResults", "()Ljava/util/List;", "")]
				get {
					const string __id = "getAllResults.()Ljava/util/List;";
					// Calls the Java getter virtually on this instance.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// FromJniHandle wraps the returned java.util.List in a JavaList, so changes
					// made through it act on the Java list; a Java null gives null.
					return global::Android.Runtime.JavaList<global::Android.Net.Wifi.ScanResult>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
				[Register ("setAllResults", "(Ljava/util/List;)V", "")]
				set {
					const string __id = "setAllResults.(Ljava/util/List;)V";
					// ToLocalJniHandle yields a local reference to a Java list for value, or
					// IntPtr.Zero when value is null.
					IntPtr native_value = global::Android.Runtime.JavaList<global::Android.Net.Wifi.ScanResult>.ToLocalJniHandle (value);
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						__args [0] = new JniArgumentValue (native_value);
						// Virtual call to the Java setter on this instance, with the converted
						// list in slot 0.
						_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
					} finally {
						// The list reference is deleted and value kept reachable only after the
						// setter call returns, on both success and failure.
						JNIEnv.DeleteLocalRef (native_value);
						GC.KeepAlive (value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='NetworkUtils.WifiScanResults']/field[@name='filterResults']"
			public unsafe global::System.Collections.Generic.IList<global::Android.Net.Wifi.ScanResult>? FilterResults {
				[Register ("getFilterResults", "()Ljava/util/List;", "")]
				get {
					// Only getFilterResults is bound, so FilterResults is read-only here; it
					// returns a JavaList wrapper the same way as AllResults.
					const string __id = "getFilterResults.()Ljava/util/List;";
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Android.Runtime.JavaList<global::Android.Net.Wifi.ScanResult>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

		}

	}
}
