// Stand-in for the Android host: the Android.Runtime name the view classes' peer constructors need,
// minimal until the bindings stand-in lands its own; then this file goes.
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }
}
