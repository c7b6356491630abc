// Stand-in for the utility library's com.pelvizo.utilcode.util.NetworkUtils (reached through the 003 binding): the
// stand-in phone's network is the loopback to the cloud stand-in (127.0.0.1), always there.
using Java.Interop;

namespace JavaSide.Pelvizo.Utilcode
{
    [JniTypeSignature("com/pelvizo/utilcode/util/NetworkUtils")]
    public static class NetworkUtils
    {
        public static bool IsConnected => true;

        public static bool IsAvailable => true;
    }
}
