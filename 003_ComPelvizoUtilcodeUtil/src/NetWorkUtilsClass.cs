/*
 * Adapts .NET event handlers to the Java network-status listener: a Java-side peer object receives
 * onConnected and onDisconnected calls and raises OnConnectedHandler or OnDisconnectedHandler with
 * the stored sender, wrapping the network type in ConnectedEventArgs.
 */
using System;
using Android.Runtime;

namespace Com.Pelvizo.Utilcode.Util {
	public sealed partial class NetworkUtils {
		public class ConnectedEventArgs : EventArgs
		{
			public ConnectedEventArgs (Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType p0)
			{
				this.p0 = p0;
			}
		
			Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType p0;
		
			public Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType P0 {
				get { return p0; }
			}
		}
	
		[global::Android.Runtime.Register ("mono/com/pelvizo/utilcode/util/NetworkUtils_OnNetworkStatusChangedListenerImplementor")]
		internal sealed partial class IOnNetworkStatusChangedListenerImplementor : global::Java.Lang.Object, IOnNetworkStatusChangedListener {
			object sender;
		
			/// <summary>
			/// StartCreateInstance makes the Java object for the registered class and hands its
			/// local reference to the base; FinishCreateInstance then runs the no-argument Java
			/// constructor.
			/// </summary>
			public IOnNetworkStatusChangedListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pelvizo/utilcode/util/NetworkUtils_OnNetworkStatusChangedListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}
		
			public System.EventHandler<ConnectedEventArgs> OnConnectedHandler;
			public System.EventHandler OnDisconnectedHandler;
			
			public void OnConnected (global::Com.Pelvizo.Utilcode.Util.NetworkUtils.NetworkType p0)
			{
				// Copying the delegate first means a handler removed on another thread between the
				// check and the call cannot cause a null invocation.
				var __h = OnConnectedHandler;
				if (__h != null)
					__h (sender, new ConnectedEventArgs(p0));
			}
		
			public void OnDisconnected ()
			{
				var __h = OnDisconnectedHandler;
				if (__h != null)
					__h (sender, new EventArgs());
			}

			/// <summary>
			/// True only when both handlers are null.
			/// </summary>
			internal static bool __IsEmpty (IOnNetworkStatusChangedListenerImplementor value)
			{
				return value.OnConnectedHandler == null && value.OnDisconnectedHandler == null;
			}
		}

	}
}
