/*
 * Gives detail items their host's context, lifecycle owner and fragment manager, plus obsolete
 * request-code calls for results and permissions.
 */
using System;
using Android.Content;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;

namespace Gartatec.Droid.DetailItems
{
	public interface IBaseDetailItemHost
	{
		Context Context { get; }
		ILifecycleOwner LifecycleOwner { get; }
		FragmentManager FragmentManager { get; }

		[Obsolete("Use RegisterForActivityResult instead")]
		void StartActivityForResult(Intent intent, int requestCode);
		[Obsolete("Use RegisterForActivityResult instead")]
		void RequestPermissions(string[] permissions, int requestCode);
	}
}
