/*
 * Abstracts registering an activity-result contract and callback, returning the launcher that
 * starts it.
 */
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;

namespace Gartatec.Droid.DetailItems
{
	public interface IActivityResultLauncherRegister
	{
		ActivityResultLauncher RegisterForActivityResult(ActivityResultContract contract, IActivityResultCallback callback);
	}
}
