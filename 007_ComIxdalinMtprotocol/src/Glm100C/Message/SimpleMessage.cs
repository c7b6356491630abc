/*
 * Wraps a Java message object that holds a single command byte. The byte is given to the
 * constructor and later read or changed through the Command property. The getter and setter call
 * the Java getCommand and setCommand methods by their JNI signatures. The paired handler getters
 * and n_ callbacks let Java reach a managed override of either accessor. Java's byte is signed, so
 * the command travels as sbyte.
 */
using Android.Runtime;
using Com.Ixdalin.Mtprotocol.Glm100C.Message;
using Java.Interop;
using System;
namespace Com.Ixdalin.Mtprotocol.Glm100C.Message {
	[global::Android.Runtime.RegisterAttribute ("com/ixdalin/mtprotocol/glm100C/message/SimpleMessage", DoNotGenerateAcw=true)]
	public class SimpleMessage : global::Java.Lang.Object, global::Com.Ixdalin.Mtprotocol.IMtMessage {
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides ownership of the JNI reference.
		/// </summary>
		protected SimpleMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The (B)V constructor passes the byte by value in a one-slot buffer, and that buffer is
		/// used for both the start and finish steps.
		/// </summary>
		[Register (".ctor", "(B)V", "")]
		public unsafe SimpleMessage (sbyte p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already bound means the peer exists, so no second Java object is
			// made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A command of 0xC0 must be written as unchecked((sbyte)0xC0), which is -64 here
				// and the same bit pattern in Java.
				__args [0] = new JniArgumentValue (p0);
				var __o = _members.InstanceMethods.StartCreateInstance ("(B)V", GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(B)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getCommand, created on first request.
		/// </summary>
		static Delegate cb_getCommand;
#pragma warning disable 0169
		static Delegate GetGetCommandHandler ()
		{
			if (cb_getCommand == null)
				cb_getCommand = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_GetCommand);
			return cb_getCommand;
		}

		/// <summary>
		/// Looks up the managed peer without owning the reference and returns its Command.
		/// </summary>
		static sbyte n_GetCommand (IntPtr jnienv, IntPtr native__this)
		{
			SimpleMessage __this = global::Java.Lang.Object.GetObject<SimpleMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Command;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java calls to setCommand.
		/// </summary>
		static Delegate cb_setCommand_B;
#pragma warning disable 0169
		static Delegate GetSetCommand_BHandler ()
		{
			if (cb_setCommand_B == null)
				cb_setCommand_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_SetCommand_B);
			return cb_setCommand_B;
		}

		/// <summary>
		/// Resolves the managed peer and routes the byte from Java into the Command setter.
		/// </summary>
		static void n_SetCommand_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			SimpleMessage __this = global::Java.Lang.Object.GetObject<SimpleMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Command = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Virtual, so a managed subclass can override it. Each get and set is a fresh JNI call,
		/// and no value is cached on the managed side.
		/// </summary>
		public unsafe virtual sbyte Command {
			[Register ("getCommand", "()B", "GetGetCommandHandler")]
			get {
				const string __id = "getCommand.()B";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setCommand", "(B)V", "GetSetCommand_BHandler")]
			set {
				const string __id = "setCommand.(B)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Static, so class and method IDs are resolved once and shared.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/ixdalin/mtprotocol/glm100C/message/SimpleMessage", typeof (SimpleMessage));
	}
}
