// Stand-in for Android.Webkit (no Android runs here, and no page is fetched): the WebView runs its client's
// callbacks as a phone does and keeps the history; cookies are kept by host.
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;

namespace Android.Webkit
{
    public enum ClientError { HostLookup = -2 }

    public interface IValueCallback
    {
        void OnReceiveValue(object value);
    }

    public class PermissionRequest { }

    public class WebSettings
    {
        public bool JavaScriptEnabled, DatabaseEnabled, DomStorageEnabled, JavaScriptCanOpenWindowsAutomatically;
    }

    public class WebView : View
    {
        List<string> history = new List<string>();
        // each load and each StopLoading ends the load under way
        int loads;

        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient { get; private set; } = new WebViewClient();
        public WebChromeClient WebChromeClient { get; private set; }
        public string Url => history.LastOrDefault();

        public static void SetWebContentsDebuggingEnabled(bool enabled) { }

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;

        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;

        public void ClearCache(bool includeDiskFiles) { }

        public void ClearHistory() => history.Clear();

        public void StopLoading() => loads++;

        public void LoadUrl(string url) => Load(url, true);

        public bool CanGoBack() => history.Count > 1;

        public void GoBack()
        {
            history.RemoveAt(history.Count - 1);
            Load(history.Last(), false);
        }

        // a tap on a link: the client may take it; else the WebView loads it, unless the client loaded or stopped meanwhile
        public void Tap(string url)
        {
            int load = loads;
            if (!WebViewClient.ShouldOverrideUrlLoading(this, url) && load == loads)
                LoadUrl(url);
        }

        // the page starts, then finishes and enters the history unless a StopLoading or another load came in between
        void Load(string url, bool newEntry)
        {
            int load = ++loads;
            WebViewClient.OnPageStarted(this, url, null);
            if (load != loads)
                return;
            if (newEntry)
                history.Add(url);
            WebViewClient.OnPageFinished(this, url);
        }
    }

    public class WebViewClient
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;

        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }

        public virtual void OnPageFinished(WebView view, string url) { }

        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
    }

    public class WebChromeClient
    {
        public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams) => false;

        public virtual void OnPermissionRequest(PermissionRequest request) { }

        public abstract class FileChooserParams { }
    }

    public class CookieManager
    {
        Dictionary<string, Dictionary<string, string>> cookies = new Dictionary<string, Dictionary<string, string>>();

        public static CookieManager Instance { get; } = new CookieManager();

        public void SetAcceptThirdPartyCookies(WebView webview, bool accept) { }

        // a cookie "name=value; attributes" replaces the one of the same name for the url's host
        public void SetCookie(string url, string value)
        {
            string host = Android.Net.Uri.Parse(url).Host;
            if (!cookies.ContainsKey(host))
                cookies[host] = new Dictionary<string, string>();
            cookies[host][value.Split('=')[0]] = value.Split(';')[0];
        }

        public string GetCookie(string url) => cookies.TryGetValue(Android.Net.Uri.Parse(url).Host ?? "", out var jar) ? string.Join("; ", jar.Values) : null;
    }

    public static class URLUtil
    {
        // the url's last path segment, with the mime type's extension when it has none
        public static string GuessFileName(string url, string contentDisposition, string mimeType)
        {
            string name = Android.Net.Uri.Parse(url).LastPathSegment ?? "downloadfile";
            return name.Contains('.') ? name : name + "." + (mimeType?.Split('/')[1] ?? "bin");
        }
    }
}
