/*
 * Adapts a typed action to the LiveData observer interface, forwarding only values of type T and
 * ignoring nulls and other types; the non-generic form accepts any Java object.
 */
using System;

namespace Gartatec.Droid.Lifecycle {
    public class CustomObserver<T> : Java.Lang.Object, AndroidX.Lifecycle.IObserver where T : Java.Lang.Object {
        private readonly Action<T> _onChanged;

        public CustomObserver(Action<T> OnChanged) {
            _onChanged = OnChanged;
        }

        public void OnChanged(Java.Lang.Object p0) {
            if (p0 is T data) {
                _onChanged?.Invoke(data);
            }
        }
    }

    public class CustomObserver : CustomObserver<Java.Lang.Object> {
        public CustomObserver(Action<Java.Lang.Object> OnChanged) : base(OnChanged) {

        }
    }
}
