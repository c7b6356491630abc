// Stand-in for the Android host: java.util.ArrayList, as the bindings derive from it.
using System;
using Android.Runtime;

namespace Java.Util
{
    [Register("java/util/ArrayList", DoNotGenerateAcw = true)]
    public class ArrayList : Java.Lang.Object
    {
        public ArrayList() { }

        protected ArrayList(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
