/*
 * Managed peer of the Java class com/pelvizo/utilcode/util/Utils, with nested peers for its Task
 * class and its Consumer and OnAppStatusChangedListener interfaces. Each Register attribute ties a
 * managed type to its Java name. For the interfaces, Register also names the invoker type that
 * wraps Java objects implementing them, and Consumer keeps its Java type parameter T. The nesting
 * follows the Java inner types named with $.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Pelvizo.Utilcode.Util {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='Utils']"
	[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/Utils", DoNotGenerateAcw=true)]
	public sealed class Utils : global::Java.Lang.Object {
		/// <summary>
		/// These member lookups are keyed to the outer class; Task keeps its own set for
		/// Utils$Task.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/Utils", typeof (Utils));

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
		/// Internal on a sealed class, so wrapping stays within this assembly.
		/// </summary>
		internal Utils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.pelvizo.utilcode.util']/class[@name='Utils.Task']"
		[global::Android.Runtime.Register ("com/pelvizo/utilcode/util/Utils$Task", DoNotGenerateAcw=true)]
		public class Task : global::Java.Lang.Object {
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/pelvizo/utilcode/util/Utils$Task", typeof (Task));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Handle of Utils$Task, against which the runtime checks whether a call reaches a
			/// managed subclass.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Protected and not sealed, unlike the outer class, so a managed subclass of Task can
			/// wrap a Java reference through it.
			/// </summary>
			protected Task (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.pelvizo.utilcode.util']/interface[@name='Utils.Consumer']"
		[Register ("com/pelvizo/utilcode/util/Utils$Consumer", "", "Com.Pelvizo.Utilcode.Util.Utils/IConsumerInvoker")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public partial interface IConsumer : IJavaObject, IJavaPeerable {
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.pelvizo.utilcode.util']/interface[@name='Utils.OnAppStatusChangedListener']"
		[Register ("com/pelvizo/utilcode/util/Utils$OnAppStatusChangedListener", "", "Com.Pelvizo.Utilcode.Util.Utils/IOnAppStatusChangedListenerInvoker")]
		public partial interface IOnAppStatusChangedListener : IJavaObject, IJavaPeerable {
		}
	}
}
