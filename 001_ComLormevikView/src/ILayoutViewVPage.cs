using System;
using Android.Runtime;

namespace Com.Lormevik.View {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lormevik.view']/interface[@name='ILayoutView.VPage']"
	[Register ("com/lormevik/view/ILayoutView$VPage", "", "Com.Lormevik.View.ILayoutViewVPageInvoker")]
	public partial interface ILayoutViewVPage : IJavaObject, global::Java.Interop.IJavaPeerable {
	}
}
