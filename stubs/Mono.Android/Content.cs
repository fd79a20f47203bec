// Stand-in for Android.Content (no Android runs here): contexts, intents, the clipboard, the package manager, and
// resources read from the app's own shipped Resources/ files, their names found through its Resource class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Net;

namespace Android.Content
{
    public class Context
    {
        public const string ConnectivityService = "connectivity", ClipboardService = "clipboard", DownloadService = "download";

        public PM.PackageManager PackageManager { get; } = new PM.PackageManager();

        /// <summary>
        /// The started activity's OnCreate runs before this call returns; Android starts it only
        /// after the caller's current work has finished.
        /// </summary>
        public void StartActivity(Intent intent) => Device.StartActivity(intent);

        public object GetSystemService(string name) => name switch
        {
            ConnectivityService => new ConnectivityManager(),
            ClipboardService => new ClipboardManager(),
            DownloadService => new Android.App.DownloadManager(),
            _ => null
        };

        public string GetString(int resId)
        {
            var name = ResourceName(resId).Name;
            // Only values/Strings.xml is read; Android merges all values files and picks among
            // them by device configuration.
            var element = XDocument.Load(Path.Combine(ResourcesFolder, "values", "Strings.xml")).Descendants("string").FirstOrDefault(s => (string)s.Attribute("name") == name);
            return element?.Value ?? throw new Resources.NotFoundException("string/" + name);
        }

        public Drawable GetDrawable(int id) => new Drawable(Path.GetFileName(ResourceFile(id)));

        string ResourcesFolder => Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "Resources");

        internal (string Type, string Name) ResourceName(int id)
        {
            foreach (var type in GetType().Assembly.GetTypes().Where(t => t.DeclaringType?.Name == "Resource"))
                foreach (var field in type.GetFields().Where(f => id.Equals(f.GetValue(null))))
                    return (type.Name.ToLower(), field.Name);
            throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
        }

        internal string ResourceFile(int id)
        {
            var (type, name) = ResourceName(id);
            string folder = Path.Combine(ResourcesFolder, type);
            return (Directory.Exists(folder) ? Directory.GetFiles(folder, name + ".*").FirstOrDefault() : null)
                ?? throw new Resources.NotFoundException(type + "/" + name);
        }
    }

    public class DialogClickEventArgs : EventArgs { }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW", ActionDial = "android.intent.action.DIAL", ActionMain = "android.intent.action.MAIN";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT", ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryOpenable = "android.intent.category.OPENABLE", CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        public string Action { get; }
        public Android.Net.Uri Data { get; set; }
        public System.Type Component { get; }
        public string Type { get; private set; }
        public string Package { get; private set; }
        public ClipData ClipData { get; set; }
        public List<string> Categories = new List<string>();
        public Dictionary<string, object> Extras = new Dictionary<string, object>();

        public Intent(string action, Android.Net.Uri uri = null)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, System.Type type)
        {
            Component = type;
        }

        public Intent PutExtra(string name, object value)
        {
            Extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => Extras.GetValueOrDefault(name) as string;

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        /// <summary>
        /// The title is dropped; Android passes it as the chooser's title extra.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target);

        public override string ToString() => "Intent { " + string.Join(" ", new[] { Action, Data?.ToString(), Type, Package }
            .Concat(Categories).Concat(Extras.Select(e => e.Key + "=" + (e.Value is string[] a ? string.Join(",", a) : e.Value))).Where(s => s != null)) + " }";
    }

    public class ClipData
    {
        List<Item> items = new List<Item>();

        ClipData(Item item)
        {
            items.Add(item);
        }

        /// <summary>
        /// The label is dropped; Android keeps it in the clip's description.
        /// </summary>
        public static ClipData NewPlainText(string label, string text) => new ClipData(new Item(text));

        public static ClipData NewRawUri(string label, Android.Net.Uri uri) => new ClipData(new Item(uri));

        public void AddItem(Item item) => items.Add(item);

        public int ItemCount => items.Count;

        public Item GetItemAt(int index) => items[index];

        public override string ToString() => "Clipboard " + string.Join(" ", items.Select(i => i.Text ?? i.Uri.ToString()));

        public class Item
        {
            public Item(string text)
            {
                Text = text;
            }

            public Item(Android.Net.Uri uri)
            {
                Uri = uri;
            }

            public string Text { get; }
            public Android.Net.Uri Uri { get; }
        }
    }

    public class ClipboardManager
    {
        /// <summary>
        /// Setting only records the clip in Device.Asked, and there is no getter; on Android the
        /// clip goes to the system clipboard and can be read back.
        /// </summary>
        public ClipData PrimaryClip { set => Device.Asked.Add(value); }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Granted = 0, Denied = -1 }

    public enum PackageInfoFlags { Activities = 1 }

    public enum ScreenOrientation { Portrait = 1 }

    // the packages installed on the device are those the host put in Device.Installed
    public class PackageManager
    {
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) =>
            Device.Installed.Contains(packageName) ? new PackageInfo { PackageName = packageName } : throw new NameNotFoundException(packageName);

        public Intent GetLaunchIntentForPackage(string packageName) =>
            Device.Installed.Contains(packageName) ? new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).SetPackage(packageName) : null;

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    public class PackageInfo
    {
        public string PackageName;
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string name) : base(name) { }
        }
    }
}
