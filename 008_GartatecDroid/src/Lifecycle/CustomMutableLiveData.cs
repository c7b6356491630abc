/*
 * Wraps MutableLiveData with typed accessors, so callers read and write values as T, a Java object
 * type, without casting at each call site.
 */
using AndroidX.Lifecycle;
using Java.Lang;

namespace Gartatec.Droid.Lifecycle
{
    public class CustomMutableLiveData<T> : MutableLiveData where T : Object
    {
        public new T GetValue()
        {
            return (T)Value;
        }

        public new void SetValue(T value)
        {
            base.SetValue(value);
        }

        public new void PostValue(T value)
        {
            base.PostValue(value);
        }
    }
}
