using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Lormevik.Pdf {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.lormevik.pdf']/class[@name='Page']"
	[global::Android.Runtime.Register ("com/lormevik/pdf/Page", DoNotGenerateAcw=true)]
	public class Page : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/lormevik/pdf/Page", typeof (Page));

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

		protected Page (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.lormevik.pdf']/class[@name='Page.Annotation']"
		[global::Android.Runtime.Register ("com/lormevik/pdf/Page$Annotation", DoNotGenerateAcw=true)]
		public class Annotation : global::Java.Lang.Object {

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/lormevik/pdf/Page$Annotation", typeof (Annotation));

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

			protected Annotation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}
}
