/*
 * Managed peer of the Java class com/pelvizo/utilcode/util/CacheMemoryUtils, holding only the
 * members the runtime needs to bind it. It is sealed, so no managed code can subclass it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='CacheMemoryUtils']"
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/CacheMemoryUtils", DoNotGenerateAcw=true)]
	public sealed class CacheMemoryUtils : global::Java.Lang.Object {
		/// <summary>
		/// Caches the JNI lookups for this Java class once for all instances.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/CacheMemoryUtils", typeof (CacheMemoryUtils));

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
		/// Takes an existing Java handle; only this assembly can call it.
		/// </summary>
		internal CacheMemoryUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
