// Stand-in for the Android host: Android.Media.MediaPlayer. The host has no speaker: a sound plays as nothing.
namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        private MediaPlayer() { }

        public static MediaPlayer Create(Android.Content.Context context, int resid) => new MediaPlayer();

        public void Start() { }
    }
}
