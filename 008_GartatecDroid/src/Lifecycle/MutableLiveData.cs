/*
 * Typed wrapper over AndroidX MutableLiveData for Java object values; the new Value hides the base
 * property, casts to T, and gives default for null.
 */
using System;

namespace Gartatec.Droid.Lifecycle {
    public class MutableLiveData<T> : AndroidX.Lifecycle.MutableLiveData where T : Java.Lang.Object {
        new public T Value {
            get {
                var value = base.Value;
                return value == null ? default : (T)value;
            }
        }

        public void SetValue(T value) {
            base.SetValue(value);
        }

        public void PostValue(T value) {
            base.PostValue(value);
        }
    }
}
