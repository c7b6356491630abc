using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lormevik.Pdf {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.lormevik.pdf']/class[@name='Global']"
	[global::Android.Runtime.Register ("com/lormevik/pdf/Global", DoNotGenerateAcw=true)]
	public class Global : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lormevik/pdf/Global", typeof (Global));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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

		protected Global (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The library's debug output, for the whole process.
		/// </summary>
		public static unsafe bool DebugMode {
			[Register ("isDebugMode", "()Z", "")]
			get {
				return _members.StaticMethods.InvokeBooleanMethod ("isDebugMode.()Z", null);
			}
			[Register ("setDebugMode", "(Z)V", "")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.StaticMethods.InvokeVoidMethod ("setDebugMode.(Z)V", __args);
			}
		}
	}
}
