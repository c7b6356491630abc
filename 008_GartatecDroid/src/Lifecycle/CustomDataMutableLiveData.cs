/*
 * Typed LiveData for values that are not Java objects: the setters wrap each value in CustomData,
 * and GetValue unwraps it.
 */
namespace Gartatec.Droid.Lifecycle {
    public class CustomDataMutableLiveData<T> : AndroidX.Lifecycle.MutableLiveData {
        public T GetValue() {
            var data = Value as CustomData<T>;
            return data.Value;
        }

        public void SetValue(T value) {
            base.SetValue(new CustomData<T>(value));
        }

        public void PostValue(T value) {
            base.PostValue(new CustomData<T>(value));
        }
    }
}
