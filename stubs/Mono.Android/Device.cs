// Stand-in for the Android device (no Android runs here): the state that the host sets, the activity stack, and
// what the app asks the device to do or show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Android
{
    public static class Device
    {
        public const string RequestPermissions = "android.content.pm.action.REQUEST_PERMISSIONS";
        public const string PermissionNames = "android.content.pm.extra.REQUEST_PERMISSIONS_NAMES";
        public static bool Connected = true;
        public static HashSet<string> Installed = new HashSet<string>();
        public static HashSet<string> Granted = new HashSet<string>();
        public static List<Activity> Activities = new List<Activity>();
        public static List<object> Asked = new List<object>();
        public static string Storage = Path.Combine(Path.GetTempPath(), "android-device");
        static List<object> answered = new List<object>();

        public static Activity Top => Activities.LastOrDefault();

        // a new device: connected, nothing installed or granted, no screen open, nothing asked
        public static void Reset()
        {
            Connected = true;
            Installed.Clear();
            Granted.Clear();
            Activities.Clear();
            Asked.Clear();
            answered.Clear();
        }

        // an intent naming an app class opens that activity on top and runs its OnCreate; any other is asked of the device
        public static void StartActivity(Intent intent)
        {
            if (intent.Component == null)
            {
                Asked.Add(intent);
                return;
            }
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Activities.Add(activity);
            activity.Create();
        }

        // the user allows the last permission request: what Android knows as a permission is granted
        public static void GrantPermissions()
        {
            var (intent, requestCode) = Open(true);
            var names = (string[])intent.Extras[PermissionNames];
            var results = names.Select(n => n.StartsWith("android.permission.") ? Permission.Granted : Permission.Denied).ToArray();
            Granted.UnionWith(names.Where((n, i) => results[i] == Permission.Granted));
            Top.OnRequestPermissionsResult(requestCode, names, results);
        }

        // the app started for a result (camera, gallery) answers the top screen
        public static void Return(Result result, Intent data)
        {
            var (_, requestCode) = Open(false);
            Top.Result(requestCode, result, data);
        }

        // the last request for a result, of permissions or not, that is not answered yet
        static (Intent, int) Open(bool permissions)
        {
            var request = Asked.OfType<(Intent, int)>().Last(p => (p.Item1.Action == RequestPermissions) == permissions && !answered.Contains(p));
            answered.Add(request);
            return request;
        }
    }
}
