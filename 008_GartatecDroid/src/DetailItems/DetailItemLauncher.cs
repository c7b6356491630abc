/*
 * Registers one activity-result launcher up front and lets each Launch call supply its own
 * handler; the registered callback forwards every result to the action stored by the latest
 * Launch.
 */
using System;
using AndroidX.Activity.Result;

namespace Gartatec.Droid.DetailItems
{
	public class DetailItemLauncher<T>
	{
		public ActivityResultLauncher _launcher;
		public Action<T> _onActivityResultAction;

		public DetailItemLauncher(Func<Action<T>, ActivityResultLauncher> func)
		{
			_launcher = func.Invoke(t => _onActivityResultAction?.Invoke(t));
		}

		public void Launch(Action<T> action)
		{
			Launch(null, action);
		}

		public void Launch(Java.Lang.Object input, Action<T> action)
		{
			_onActivityResultAction = action;
			_launcher.Launch(input);
		}
	}
}
