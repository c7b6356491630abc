/*
 * Managed peer of the Java class com/pelvizo/utilcode/util/CacheDiskUtils, exposing only the JNI
 * plumbing. It is sealed, so no managed subclass can override its members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheDiskUtils']"
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/CacheDiskUtils", DoNotGenerateAcw=true)]
	public sealed class CacheDiskUtils : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/CacheDiskUtils", typeof (CacheDiskUtils));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The Java class handle and the managed type that the runtime compares against when it
		/// dispatches calls to this peer.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so only code in this assembly can wrap a Java reference as this type.
		/// </summary>
		internal CacheDiskUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
