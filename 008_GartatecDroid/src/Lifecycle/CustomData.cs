/*
 * Boxes any .NET value in a Java object for Java-typed APIs such as LiveData.
 */
using System;

namespace Gartatec.Droid.Lifecycle {
    public class CustomData<T> : Java.Lang.Object {
        public CustomData(T value) {
            Value = value;
        }

        public T Value { get; set; }
    }
}
