/*
 * Launcher screen with no layout: it starts WebloadActivity on the site's start page and finishes
 * at once, leaving only the page on the stack.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Illuminati.ClassActivity
{
    [Activity(Label = "@string/app_name", Theme = "@style/Theme.NoTitle", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            new Auxiliar(this).ChamarLogin();
            Finish();
        }
    }
}
