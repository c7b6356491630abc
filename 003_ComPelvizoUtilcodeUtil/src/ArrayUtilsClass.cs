/*
 * Managed peer of the Java class com/pelvizo/utilcode/util/ArrayUtils. DoNotGenerateAcw means no
 * Java wrapper is generated, since the Java class already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='ArrayUtils']"
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/ArrayUtils", DoNotGenerateAcw=true)]
	public partial class ArrayUtils {
		/// <summary>
		/// One cached set of JNI member lookups for the class, shared by every instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/ArrayUtils", typeof (ArrayUtils));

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
		/// Wraps an existing Java reference; transfer tells whether the handle's ownership passes
		/// to this object.
		/// </summary>
		protected ArrayUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
