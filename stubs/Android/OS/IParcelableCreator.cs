// Stand-in for the Android host: android.os.Parcelable.Creator, as the bindings name it.
using Android.Runtime;

namespace Android.OS
{
    [Register("android/os/Parcelable$Creator", "", "Android.OS.IParcelableCreatorInvoker")]
    public interface IParcelableCreator : IJavaObject
    {
    }
}
