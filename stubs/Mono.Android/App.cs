// Stand-in for Android.App (no Android runs here): activities as the device runs them, dialogs and downloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    public enum DownloadVisibility { VisibleNotifyCompleted = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Context
    {
        // the views of the layout that have an id, by its name
        Dictionary<string, View> views = new Dictionary<string, View>();

        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }

        /// <summary>
        /// Only OnCreate runs, with a null bundle; on Android onStart and onResume follow, and
        /// neither runs here.
        /// </summary>
        internal void Create() => OnCreate(null);
        internal void Result(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        // Back closes the screen
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Back finishes the screen already on key down; on Android the default handling
            // finishes it on key up, through onBackPressed.
            if (keyCode == Keycode.Back)
                Finish();
            return keyCode == Keycode.Back;
        }

        public void SetContentView(int layoutResID)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            foreach (var element in XDocument.Load(ResourceFile(layoutResID)).Descendants())
            {
                string id = (string)element.Attribute(android + "id");
                if (id == null)
                    continue;
                views[id.Substring(id.IndexOf('/') + 1)] = (View)Activator.CreateInstance(typeof(View).Assembly.GetTypes().First(t => t.Name == element.Name.LocalName));
            }
        }

        public T FindViewById<T>(int id) where T : View => views.TryGetValue(ResourceName(id).Name, out var view) ? (T)view : null;

        public void Finish()
        {
            IsFinishing = true;
            // The screen leaves the stack at once and no later lifecycle callback runs; on Android
            // it goes only after onPause and onDestroy.
            Device.Activities.Remove(this);
        }

        /// <summary>
        /// Only records the request in Device.Asked and starts nothing, unlike Android, which
        /// launches the intent.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode) => Device.Asked.Add((intent, requestCode));

        public Java.IO.File[] GetExternalFilesDirs(string type) =>
            new[] { new Java.IO.File(Directory.CreateDirectory(Path.Combine(Device.Storage, "files", type)).FullName) };
    }

    public class Dialog
    {
        public Dialog(Context context) { }

        public bool IsShowing { get; private set; }

        public void SetCancelable(bool flag) { }

        public void Show()
        {
            if (!IsShowing)
                Device.Asked.Add(this);
            IsShowing = true;
        }

        public void Dismiss()
        {
            if (IsShowing)
                Device.Asked.Add("Dismiss " + this);
            IsShowing = false;
        }
    }

    public class AlertDialog : Dialog
    {
        string title, message;
        public Dictionary<string, EventHandler<DialogClickEventArgs>> Buttons = new Dictionary<string, EventHandler<DialogClickEventArgs>>();

        public AlertDialog(Context context) : base(context) { }

        // the user presses a button: the dialog closes and the button's handler runs
        public void Press(string text)
        {
            Dismiss();
            Buttons[text](this, new DialogClickEventArgs());
        }

        public override string ToString() => "AlertDialog " + title + ": " + message + " [" + string.Join("] [", Buttons.Keys) + "]";

        public class Builder
        {
            AlertDialog dialog;

            public Builder(Context context)
            {
                dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                dialog.title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons[text] = handler;
                return this;
            }

            /// <summary>
            /// The negative button goes into the same table as the positive one, so a second button
            /// with the same label replaces the first; Android keeps them as separate buttons.
            /// </summary>
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(text, handler);

            public Builder SetCancelable(bool cancelable) => this;

            public AlertDialog Create() => dialog;
        }
    }

    public class ProgressDialog : AlertDialog
    {
        Drawable drawable;

        public ProgressDialog(Context context) : base(context) { }

        public void SetIndeterminateDrawable(Drawable d) => drawable = d;

        public override string ToString() => "ProgressDialog " + drawable;
    }

    public class DownloadManager
    {
        public long Enqueue(Request request)
        {
            Device.Asked.Add(request);
            // Nothing is downloaded, and the id is just the count of Device.Asked; Android
            // downloads the file and returns its own id.
            return Device.Asked.Count;
        }

        public class Request
        {
            public Android.Net.Uri Uri;
            public string MimeType, Destination;
            public DownloadVisibility Visibility;
            public Dictionary<string, string> Headers = new Dictionary<string, string>();

            public Request(Android.Net.Uri uri)
            {
                Uri = uri;
            }

            public Request SetMimeType(string mimeType)
            {
                MimeType = mimeType;
                return this;
            }

            public Request AddRequestHeader(string header, string value)
            {
                Headers[header] = value ?? "";
                return this;
            }

            public Request SetNotificationVisibility(DownloadVisibility visibility)
            {
                Visibility = visibility;
                return this;
            }

            public Request SetDestinationInExternalPublicDir(string dirType, string subPath)
            {
                Destination = dirType + "/" + subPath;
                return this;
            }

            public override string ToString() => "Download " + Uri + " to " + Destination + " " + MimeType + " " + string.Join(" ", Headers) + " " + Visibility;
        }
    }
}
