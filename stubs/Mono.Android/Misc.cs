// Stand-in for the smaller Android, Android.Support.V4 and Java namespaces that the app calls (no Android runs here).
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.OS
{
    public class Bundle { }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at 28; on Android it is the device's API level.
            /// </summary>
            public static string Sdk = "28";
        }
    }

    public static class Environment
    {
        public const string DirectoryPictures = "Pictures", DirectoryDownloads = "Download";
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public class GeneratedEnumAttribute : Attribute { }
}

namespace Android.Graphics
{
    public class Bitmap { }
}

namespace Android.Graphics.Drawables
{
    // a drawable of the app's resources, by its file
    public class Drawable
    {
        string file;

        internal Drawable(string file)
        {
            this.file = file;
        }

        public override string ToString() => file;
    }
}

namespace Android.Views
{
    public enum Keycode { Back = 4 }

    public enum KeyEventActions { Down = 0 }

    public class KeyEvent
    {
        public KeyEvent(KeyEventActions action, Keycode code) { }
    }

    public class View { }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0 }

    public class Toast
    {
        string text;

        /// <summary>
        /// Context and duration are dropped, and Show only records the text in Device.Asked instead
        /// of displaying it.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

        public void Show() => Device.Asked.Add(this);

        public override string ToString() => "Toast " + text;
    }

    public class Button : Views.View
    {
        public event EventHandler Click;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            // Always true here; Android returns true only when a click listener was called.
            return true;
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        string uriString;

        Uri(string uriString)
        {
            this.uriString = uriString;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        System.Uri Absolute => System.Uri.TryCreate(uriString, UriKind.Absolute, out var uri) ? uri : null;

        public string Host => Absolute?.Host;

        public string LastPathSegment => System.Uri.UnescapeDataString(Absolute?.AbsolutePath ?? "").Split('/').LastOrDefault(s => s != "");

        public string GetQueryParameter(string key)
        {
            string query = uriString.Split('#')[0];
            if (!query.Contains('?'))
                return null;
            foreach (var pair in query.Substring(query.IndexOf('?') + 1).Split('&'))
                if (pair.Split('=')[0] == key)
                    return System.Net.WebUtility.UrlDecode(pair.Length > key.Length ? pair.Substring(key.Length + 1) : "");
            return null;
        }

        public override string ToString() => uriString;
    }

    // the active network is there while the host keeps Device.Connected
    public class ConnectivityManager
    {
        public NetworkInfo ActiveNetworkInfo => Device.Connected ? new NetworkInfo() : null;
    }

    public class NetworkInfo
    {
        public bool IsConnected => Device.Connected;
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE", ExtraOutput = "output", ExtraFinishOnCompletion = "android.intent.extra.finishOnCompletion";
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        // as on Android, the permission screen is started for a result
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) =>
            activity.StartActivityForResult(new Intent(Device.RequestPermissions).PutExtra(Device.PermissionNames, permissions), requestCode);
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => Device.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;

        public static Drawable GetDrawable(Context context, int id) => context.GetDrawable(id);
    }

    public class FileProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/" + System.IO.Path.GetFileName(file.AbsolutePath));
    }
}

namespace Android.Support.V4.Util
{
    // the screens import this namespace and call nothing from it
    internal class Pair { }
}

namespace Java.IO
{
    public class File
    {
        public File(string pathname)
        {
            AbsolutePath = System.IO.Path.GetFullPath(pathname);
        }

        public string AbsolutePath { get; }

        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            // Java rejects a prefix shorter than three characters, and defaults a null suffix to
            // .tmp and a null directory to the temp folder; this stub does none of that.
            var file = new File(System.IO.Path.Combine(directory.AbsolutePath, prefix + Random.Shared.Next() + suffix));
            System.IO.File.Create(file.AbsolutePath).Dispose();
            return file;
        }
    }
}

namespace Java.Net
{
    // the screens import this namespace and call nothing from it
    internal class URL { }
}
