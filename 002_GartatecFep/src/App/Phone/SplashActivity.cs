/*
 * Launcher entry point and intent target for viewing PDF documents, or files whose path ends in
 * .fez, through content or file URIs. It passes the incoming data URI to DiagramsActivity and
 * closes itself at once.
 */
using Android.App;
using AndroidX.AppCompat.App;
using Android.OS;

namespace Gartatec.Fep.App.Phone
{
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
                Categories = new[] { Android.Content.Intent.CategoryDefault },
                DataSchemes = new[] { Android.Content.ContentResolver.SchemeContent, Android.Content.ContentResolver.SchemeFile },
                DataMimeType = "application/pdf")]
    [IntentFilter(new[]{ Android.Content.Intent.ActionView },
                  Categories = new []{ Android.Content.Intent.CategoryDefault },
                  DataSchemes = new []{ Android.Content.ContentResolver.SchemeFile, Android.Content.ContentResolver.SchemeContent },
                  DataMimeType = "*/*",
                  DataPathPattern = ".*\\.fez")]
    [Activity(Label = "@string/app_name", MainLauncher = true, Icon = "@mipmap/ic_launcher", RoundIcon = "@mipmap/ic_launcher_round", Theme="@style/SplashTheme")]
    public class SplashActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

			// Intent.Data is null on a normal launcher start, so DiagramsActivity receives either
			// the opened document's URI or null.
			var intent = DiagramsActivity.CreateIntent(this, Intent.Data);
			StartActivity(intent);

			// Finishing keeps the splash screen off the back stack.
			Finish();
		}
    }
}
