/*
 * Screen shown when a page fails to load. Its retry button starts WebloadActivity on the URL this
 * screen was started with, then finishes itself, so the error screen does not remain under the
 * reloaded page.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace Illuminati.ClassActivity
{
    [Activity(Theme = "@style/Theme.NoTitle", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ErrorConexaoActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ErrorConexao);
            // Null when the extra is missing, and then passed on unchanged.
            string url = Intent.GetStringExtra("URL");
            //tenta abrir a url de novo
            Button tentarNovamente = FindViewById<Button>(Resource.Id.tentarNovamente);
            tentarNovamente.Click += (sender, e) =>
            {
                Intent intent = new Intent(this, typeof(WebloadActivity));
                intent.PutExtra("URL", url);
                StartActivity(intent);
                Finish();
            };
        }
    }
}
