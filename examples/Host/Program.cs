// The start, on the stand-in for the Android device (stubs/Mono.Android): the launcher, or as `am start` would, the
// activity named on the command line with the "URL" extra. Each line typed is a link tapped in the top screen's
// WebView, or the device's part: back | offline | online | install <package> | allow (the last permission request)
// | error (the page fails) | file (the page's file input) | press <button> | photo | pick <uri> ... | cancel.
using System;
using System.Linq;
using System.Reflection;
using Android;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Illuminati;
using Illuminati.ClassActivity;

class Host : IValueCallback
{
    static int printed;

    public void OnReceiveValue(object value) =>
        Console.WriteLine("  file input gets: " + (value is Android.Net.Uri[] uris ? string.Join(" ", (object[])uris) : "nothing"));

    static void Main(string[] args)
    {
        var types = typeof(MainActivity).Assembly.GetTypes();
        var start = args.Length > 0 ? types.First(t => t.Name == args[0]) : types.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        Device.StartActivity(new Intent(null, start).PutExtra("URL", args.ElementAtOrDefault(1)));
        Print();
        string line;
        while ((line = Console.ReadLine()?.Trim()) != null)
        {
            if (line == "")
                continue;
            string[] words = line.Split(' ', 2);
            var web = Device.Top?.FindViewById<WebView>(Resource.Id.webapp);
            try
            {
                switch (words[0])
                {
                    case "back": Device.Top.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back)); break;
                    case "offline": Device.Connected = false; break;
                    case "online": Device.Connected = true; break;
                    case "install": Device.Installed.Add(words[1]); break;
                    case "allow": Device.GrantPermissions(); break;
                    case "error": web.WebViewClient.OnReceivedError(web, ClientError.HostLookup, "net::ERR_NAME_NOT_RESOLVED", web.Url); break;
                    case "file": Console.WriteLine("  file chooser opened: " + web.WebChromeClient.OnShowFileChooser(web, new Host(), null)); break;
                    case "press": Press(words[1]); break;
                    case "photo": Device.Return(Result.Ok, null); break;
                    case "pick": Pick(words[1].Split(' ').Select(Android.Net.Uri.Parse).ToArray()); break;
                    case "cancel": Device.Return(Result.Canceled, null); break;
                    default: web.Tap(line); break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("  cannot: " + e.Message);
            }
            Print();
        }
    }

    // a button of the dialog on show, else the error screen's
    static void Press(string text)
    {
        var dialog = Device.Asked.OfType<AlertDialog>().LastOrDefault(d => d.IsShowing && d.Buttons.ContainsKey(text));
        if (dialog != null)
            dialog.Press(text);
        else
            Device.Top.FindViewById<Button>(Resource.Id.tentarNovamente).PerformClick();
    }

    // the gallery hands back one uri as the data, several as its ClipData
    static void Pick(Android.Net.Uri[] uris)
    {
        var data = new Intent(null, uris.Length == 1 ? uris[0] : null);
        if (uris.Length > 1)
        {
            data.ClipData = ClipData.NewRawUri("", uris[0]);
            foreach (var uri in uris.Skip(1))
                data.ClipData.AddItem(new ClipData.Item(uri));
        }
        Device.Return(Result.Ok, data);
    }

    static void Print()
    {
        foreach (var asked in Device.Asked.Skip(printed))
            Console.WriteLine("  " + asked);
        printed = Device.Asked.Count;
        var top = Device.Top;
        Console.WriteLine("screen: " + (top == null ? "none" : top.GetType().Name + " " + (top.FindViewById<WebView>(Resource.Id.webapp)?.Url ?? top.Intent.GetStringExtra("URL"))));
    }
}
