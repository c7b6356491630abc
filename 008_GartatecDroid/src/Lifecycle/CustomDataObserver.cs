/*
 * Unwraps CustomData values delivered by LiveData and passes them to the given action; nulls and
 * values of other types are skipped.
 */
using System;

namespace Gartatec.Droid.Lifecycle {
    public class CustomDataObserver<T> : Java.Lang.Object, AndroidX.Lifecycle.IObserver {
        private readonly Action<T> _onChanged;

        public CustomDataObserver(Action<T> OnChanged) {
            _onChanged = OnChanged;
        }

        public void OnChanged(Java.Lang.Object p0) {
            if (p0 is CustomData<T> data) {
                _onChanged?.Invoke(data.Value);
            }
        }
    }
}
