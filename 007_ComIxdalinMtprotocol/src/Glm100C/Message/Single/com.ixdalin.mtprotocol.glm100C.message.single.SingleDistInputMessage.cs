/*
 * Wraps a Java message object whose values live only on the Java side. Distance reads and writes
 * an int through Java getDistance and setDistance, and DistanceInMeter reads a float from
 * getDistanceInMeter, so every property access is a JNI call. Each Java method also has a cached
 * delegate and an n_ callback, so that Java calls reach a managed subclass that overrides these
 * properties.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Ixdalin.Mtprotocol.Glm100C.Message.Single {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistInputMessage']"
	[Register ("com/ixdalin/mtprotocol/glm100C/message/single/SingleDistInputMessage", DoNotGenerateAcw=true)]
	public class SingleDistInputMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		static Delegate cb_getDistance;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on the Distance getter; the runtime asks for it when
		/// Java's getDistance must reach a managed override.
		/// </summary>
		static Delegate GetGetDistanceHandler ()
		{
			if (cb_getDistance == null)
				cb_getDistance = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDistance);
			return cb_getDistance;
		}

		/// <summary>
		/// Resolves the managed peer for the borrowed this handle and returns its Distance, so a
		/// subclass override supplies the value Java sees.
		/// </summary>
		static int n_GetDistance (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistInputMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.Distance;
		}
#pragma warning restore 0169

		static Delegate cb_setDistance_I;
#pragma warning disable 0169
		static Delegate GetSetDistance_IHandler ()
		{
			if (cb_setDistance_I == null)
				cb_setDistance_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetDistance_I);
			return cb_setDistance_I;
		}

		/// <summary>
		/// Java passes the int directly, so only the this handle needs mapping before the value
		/// reaches the Distance setter.
		/// </summary>
		static void n_SetDistance_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistInputMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Distance = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Nothing is held on the managed side; each get or set costs a JNI call and gives whatever
		/// the Java getter returns at that moment.
		/// </summary>
		public virtual unsafe int Distance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistInputMessage']/method[@name='getDistance' and count(parameter)=0]"
			[Register ("getDistance", "()I", "GetGetDistanceHandler")]
			get {
				const string __id = "getDistance.()I";
			
				try {
					// Looked up by name and signature in _members; the int comes back as a plain
					// value, with no reference to release.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistInputMessage']/method[@name='setDistance' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setDistance", "(I)V", "GetSetDistance_IHandler")]
			set {
				const string __id = "setDistance.(I)V";
			
				try {
					// The argument is an int, so unlike the object-taking methods there is no
					// managed object to keep alive after the call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getDistanceInMeter;
#pragma warning disable 0169
		static Delegate GetGetDistanceInMeterHandler ()
		{
			if (cb_getDistanceInMeter == null)
				cb_getDistanceInMeter = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetDistanceInMeter);
			return cb_getDistanceInMeter;
		}

		static float n_GetDistanceInMeter (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistInputMessage __this = global::Java.Lang.Object.GetObject<global::Com.Ixdalin.Mtprotocol.Glm100C.Message.Single.SingleDistInputMessage> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.DistanceInMeter;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only here, as there is no setDistanceInMeter binding; how this float relates to
		/// Distance is decided by the Java getter alone.
		/// </summary>
		public virtual unsafe float DistanceInMeter {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistInputMessage']/method[@name='getDistanceInMeter' and count(parameter)=0]"
			[Register ("getDistanceInMeter", "()F", "GetGetDistanceInMeterHandler")]
			get {
				const string __id = "getDistanceInMeter.()F";
			
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Binds this type to its Java class; both properties and the constructor resolve their
		/// Java members through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/single/SingleDistInputMessage", typeof (SingleDistInputMessage));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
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
		/// Wraps an existing Java object, for instance one returned by
		/// SingleDistMessageFactory.CreateSingleDistInputMessage.
		/// </summary>
		protected SingleDistInputMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.ixdalin.mtprotocol.glm100C.message.single']/class[@name='SingleDistInputMessage']/constructor[@name='SingleDistInputMessage' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SingleDistInputMessage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java construction when this peer is already bound to a Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Creates the Java object for the runtime type, and this wrapper takes ownership
				// of its local reference before construction is finished.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
