/*
 * Carries a .NET exception inside a Java object so it can be posted as a LiveData value and read
 * back by an observer.
 */
using System;

namespace Gartatec.Droid.Lifecycle {
    public class ExceptionData : Java.Lang.Object {
        public ExceptionData(Exception exception) {
            Exception = exception;
        }

        //NOTE: Java.Lang.Object或Java.Lang.Exception都要求子类必须定义默认构造函数
        public ExceptionData() {
        }

        public Exception Exception { get; set; }
    }
}
