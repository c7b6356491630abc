// Stand-in for the Android host: java.text.DecimalFormat, as the bindings name it.
using System;
using Android.Runtime;

namespace Java.Text
{
    [Register("java/text/DecimalFormat", DoNotGenerateAcw = true)]
    public class DecimalFormat : Java.Lang.Object
    {
        protected DecimalFormat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
