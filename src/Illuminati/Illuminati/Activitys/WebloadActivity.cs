/*
 * Shows the main portrait WebView. It loads the URL from the starting intent's "URL" extra with
 * scripts, DOM storage and third-party cookies enabled, and attaches a navigation client and a
 * chrome client. The MyWebapp client sends both ShouldOverrideUrlLoading and OnPageStarted through
 * one routine. That routine checks each URL in a fixed order and either hands it to another app,
 * the dialer, a download, maps, logout or an external browser, or lets the WebView load it.
 * CustomWebChromeClient answers page file inputs: it keeps the page's callback in mUploadMessage
 * and offers camera or gallery. OnActivityResult later returns the chosen or captured file URIs
 * through that callback, using the static pictureFilePath and FILECHOOSER_RESULTCODE shared with
 * the chrome client.
 */
using System;
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Support.V4.Content;
using Android.Content.PM;
using Android.Widget;
using ClassLibraryAndroid.Dao.Conexao;
using Java.IO;
using Android.Net;
using Android.Content;
using Java.Net;
using Android.Support.V4.App;
using ClassLibraryAndroid.Dao.Models.Push;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using ClassLibraryAndroid.Dao.Models;
using Android.Runtime;
using ClassLibraryAndroid;
using Android.Support.V4.Util;
using ClassLibraryAndroid.ClassActivity;
using Android.Graphics.Drawables;
using Android.Provider;

namespace Illuminati.ClassActivity
{
    [Activity(Theme = "@style/Theme.NoTitle", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WebloadActivity : Activity
    {
        /// <summary>
        /// Set in OnCreate and used by OnKeyDown for back navigation.
        /// </summary>
        WebView webApp;
        public String url;
        /// <summary>
        /// The page's file-input callback, stored by OnShowFileChooser. OnActivityResult passes it
        /// the selected URIs, or null, and then sets it back to null.
        /// </summary>
        public IValueCallback mUploadMessage;
        /// <summary>
        /// Never assigned, so it holds 0. The camera and gallery activities both start with this
        /// code, and OnActivityResult matches on it.
        /// </summary>
        private static int FILECHOOSER_RESULTCODE;
        /// <summary>
        /// Absolute path of the last temporary camera file made by getPictureFile. It is not
        /// cleared after use, so OnActivityResult rebuilds a File from it on every result.
        /// </summary>
        private static string pictureFilePath;

        /// <summary>
        /// Handles page file inputs for WebloadActivity by offering a camera or gallery choice.
        /// </summary>
        public class CustomWebChromeClient : WebChromeClient
        {
            AlertDialog.Builder alerta;
            Android.App.Dialog caixaAlerta;
            private WebloadActivity WebViewActivity;
             
            public CustomWebChromeClient(WebloadActivity activity)
            {
                this.WebViewActivity = activity;
            }

            /// <summary>
            /// Returning true promises the WebView that filePathCallback will be called later.
            /// Returning false hands the input back to the WebView with no files. When write
            /// permission is missing, the request is shown and false is returned, so the user must
            /// tap the input again after granting it.
            /// </summary>
            public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, WebChromeClient.FileChooserParams fileChooserParams)
            {
                Permission checkSelfPermission = ContextCompat.CheckSelfPermission(WebViewActivity, Android.Manifest.Permission.WriteExternalStorage);
                if (checkSelfPermission.ToString() == "Denied")
                {
                    //mostra um Pop-up para o Usuario dar a permissão de escritas
                    ActivityCompat.RequestPermissions(WebViewActivity, new String[] { Android.Manifest.Permission.WriteExternalStorage }, 0);
                }
                if (checkSelfPermission.ToString() == "Denied")
                {
                    return false;
                }

                WebViewActivity.mUploadMessage = filePathCallback;
                alerta = new Android.App.AlertDialog.Builder(this.WebViewActivity);
                alerta.SetTitle("Enviar Imagem");
                alerta.SetMessage("Deseja enviar imagem da galeria ou tirar uma foto?");
                // The camera writes its photo to the file from getPictureFile, shared through a
                // FileProvider content URI. The authority string must match a FileProvider
                // declared for the app, or GetUriForFile throws.
                alerta.SetPositiveButton("Camera", (senderAlert, args) =>
                {
                    Intent intent = new Intent(MediaStore.ActionImageCapture);
                    intent.PutExtra(MediaStore.ExtraFinishOnCompletion, true);
                    File f = null;
                    try
                    {
                        // If the file cannot be created, a toast is shown and the camera is not
                        // started.
                        f = this.getPictureFile();
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this.WebViewActivity, "A foto não pode ser criada, tente novamente!", ToastLength.Short).Show();
                        return;
                    }

                    if (f != null)
                    {
                        Android.Net.Uri u = FileProvider.GetUriForFile(this.WebViewActivity, "br.com.elberio.illuminati.fileprovider", f);
                        intent.PutExtra(MediaStore.ExtraOutput, u);
                        WebViewActivity.StartActivityForResult(intent, FILECHOOSER_RESULTCODE);
                    }
                    return;
                });

                // Opens any openable file type with multiple selection allowed. Several picks come
                // back in ClipData, a single pick in Data.
                alerta.SetNegativeButton("Galeria", (senderAlert, args) =>
                {
                    Intent i = new Intent(Intent.ActionGetContent);
                    i.PutExtra("android.intent.extra.ALLOW_MULTIPLE", true);
                    i.AddCategory(Intent.CategoryOpenable);
                    i.SetType("*/*");
                    WebViewActivity.StartActivityForResult(
                        Intent.CreateChooser(i, "File Chooser"),
                        FILECHOOSER_RESULTCODE);
                    return;
                });

                // Back presses and outside taps don't close the dialog, so one of the two buttons
                // must be chosen.
                alerta.SetCancelable(false);
                caixaAlerta = alerta.Create();
                caixaAlerta.Show();
                return true;
            }

            private static String GetTimestamp(DateTime value)
            {
                // Produces a 14-digit stamp from year down to second, used in the photo file name.
                return value.ToString("yyyyMMddHHmmss");
            }

            //cria o arquivo de imagem
            private Java.IO.File getPictureFile()
            {
                // GetExternalFilesDirs returns one app-specific pictures folder per storage
                // volume, and [0] is the primary one. CreateTempFile adds random digits between
                // the "IMG_<stamp>" prefix and ".jpg", so two photos in the same second still get
                // different names.
                string timeStamp =
                     GetTimestamp(DateTime.Now);
                string pictureFile =
                    "IMG_" +
                    timeStamp;
                Java.IO.File[] storageDir =
                    WebViewActivity.GetExternalFilesDirs(Android.OS.Environment.DirectoryPictures);
                Java.IO.File outfile = File.CreateTempFile(
                   pictureFile,  /* prefix */
                       ".jpg",    /* suffix */
                   storageDir[0]       /* directory */
                   );
                WebloadActivity.pictureFilePath =
                    outfile.AbsolutePath;
                return outfile;
            }

            /// <summary>
            /// Only the base behaviour runs, which doesn't grant the page's request.
            /// </summary>
            public override void OnPermissionRequest(PermissionRequest request)
            {
                base.OnPermissionRequest(request);
            }
        }



        /// <summary>
        /// Routes navigation for the main WebView. Dialog state, urlInicial and the helpers work as
        /// in WebConteudoActivity's client, created lazily and kept for the life of this client.
        /// </summary>
        public class MyWebapp : WebViewClient
        {
            public Activity contextWebLoadActivity;
            private bool mostrarProgresso;
            /// <summary>
            /// The first URL this client sees. The "Sair" branch uses it to decide whether stored
            /// autologin data is wiped.
            /// </summary>
            private string urlInicial;
            private int primeiraVez;
            private Auxiliar aux;
            private AuxiliarLib auxLib;

            public MyWebapp(Activity contextWebLoadActivity)
            {
                this.contextWebLoadActivity = contextWebLoadActivity;
            }

            //retorna imagem gif do Load
            public Drawable imagem(int id)
            {
                int version = System.Convert.ToInt32(Android.OS.Build.VERSION.Sdk);
                Drawable imagem;
                if (version >= 21)
                {
                    imagem = contextWebLoadActivity.GetDrawable(Resource.Drawable.mobile_loading);
                }
                else
                {
                    imagem = ContextCompat.GetDrawable(contextWebLoadActivity, Resource.Drawable.mobile_loading);
                }
                return imagem;
            }

            /// <summary>
            /// True from the routine means the app handled the URL and the WebView must not load
            /// it.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                return ValidacaoShouldAndStart(view, url, null);
            }
            //mesma coisa que ShouldOverrideUrlLoading poem so qui quando entra na pagina
            public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
            {
                // The routine's result is ignored here. base.OnPageStarted is only reached through
                // the routine's whitelist branch.
                ValidacaoShouldAndStart(view, url, favicon);
 
            }

            public override void OnPageFinished(WebView view, string url)
            {
                //fechar caixa de dialogo
                if (mostrarProgresso)
                {
                    // The flag is only set after aux exists, so aux is not null here.
                    aux.CriarLoad(null, false);
                    mostrarProgresso = false;
                }
                base.OnPageFinished(view, url);
            }

            /// <summary>
            /// An error can come before any other callback, so aux may still be null. The failing
            /// URL is shown on an error screen and this activity closes.
            /// </summary>
            public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
            {
                //intancias caso for null
                if (aux == null)
                    aux = new Auxiliar(contextWebLoadActivity);

                view.StopLoading();
                aux.ChamarErrorConexao(failingUrl);

                contextWebLoadActivity.Finish();
                aux.CriarLoad(null, false);
                mostrarProgresso = false;
            }

            /// <summary>
            /// Checks run top to bottom, and the first branch that returns decides. Some branches
            /// do not return, so a URL can trigger more than one action, for example "chamarapp"
            /// followed by the "copy=" check.
            /// </summary>
            public bool ValidacaoShouldAndStart(WebView view, string url, Android.Graphics.Bitmap favicon)
            {
                //intancias caso for null
                if (aux == null)
                    aux = new Auxiliar(contextWebLoadActivity);

                if (auxLib == null)
                    auxLib = new AuxiliarLib(contextWebLoadActivity);

                // Store links and live-assembly links open with ACTION_VIEW in whichever app
                // handles them, and the WebView stops.
                if (url.Contains("https://play.google.com/store/apps/") || url.Contains("ASSEMBLEIALINKLIVE"))
                {
                    contextWebLoadActivity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
                    aux.CriarLoad(null, false);
                    mostrarProgresso = false;
                    view.StopLoading();
                    return true;
                }
                // For this URL scheme, the meeting app is opened if its package is installed.
                // Otherwise its store page opens so the user can install it.
                if (url.StartsWith("zoomus://"))
                {
                    if (aux.IsAppInstalled("us.zoom.videomeetings"))
                    {
                        contextWebLoadActivity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
                        aux.CriarLoad(null, false);
                        mostrarProgresso = false;
                        view.StopLoading(); return true;
                    }
                    contextWebLoadActivity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=us.zoom.videomeetings&hl=pt_BR")));
                    aux.CriarLoad(null, false);
                    mostrarProgresso = false;
                    view.StopLoading(); return true;
                }
                // Only an exact match of this hard-coded chat link is sent outside the WebView.
                if(url.Equals("https://api.whatsapp.com/send?phone=5511900000000&text=Ol%C3%A1%2C%20gostaria%20de%20informa%C3%A7%C3%B5es%20sobre%20produtos%20e%20servi%C3%A7os%20de%20Conveni%C3%AAncias"))
                {
                    contextWebLoadActivity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://api.whatsapp.com/send?phone=5511900000000&text=Ol%C3%A1%2C%20gostaria%20de%20informa%C3%A7%C3%B5es%20sobre%20produtos%20e%20servi%C3%A7os%20de%20Conveni%C3%AAncias")));
                    aux.CriarLoad(null, false);
                    mostrarProgresso = false;
                    view.StopLoading(); return true;
                }
                //cria uma dialog de carregamento
                if (!mostrarProgresso)
                {
                    // The dialog is shown only for "Autentica" or "Index" URLs and not while the
                    // activity is closing, so no dialog is attached to a window that is going
                    // away.
                    if (url.Contains("Autentica") || url.Contains("Index"))
                    {
                        if (contextWebLoadActivity.IsFinishing == false)
                        {
                            Drawable progressDrawable = imagem(Resource.Drawable.mobile_loading);
                            aux.CriarLoad(progressDrawable, true);
                            aux.CriarLoad(null, true);
                            mostrarProgresso = true;
                        }
                    }
                }
                //valida caso conter tel na url se for diretiona para o discador
                if (url.Equals("http://app.condominio.example/") || url.Equals("http://m.condominio.example/"))
                {
                    // A root address is swapped for /Home/Index. With no return, the root URL
                    // still goes through the checks below and finally matches the whitelist
                    // branch.
                    view.StopLoading();
                    view.LoadUrl("http://app.condominio.example/Home/Index");
                }
                else if (url.Contains("tel:"))
                {
                    // tel: links go to the dialer and the WebView never loads them.
                    view.StopLoading();
                    auxLib.ChamarTelefone(url);
                    return true;
                }

                //caso for entre valida pega a url de seguraça
                if (primeiraVez == 0)
                {
                    //pega url de entrada vem do List do task
                    urlInicial = url;
                    // urlInicial is set here before the "Sair" branch reads it, so it is never
                    // null there.
                    primeiraVez = 1;
                }
                //caso conexao cai mostra um error de rediação
                if (auxLib.ValidarConexao() == false)
                {
                    // With no connection, an error screen is shown and this activity finishes.
                    // Returning true keeps the WebView from loading the URL.
                    view.StopLoading();
                    aux.ChamarErrorConexao(url);

                    contextWebLoadActivity.Finish();
                    return true;
                }
                //cria uma dialog de carregamento
                if (!mostrarProgresso)
                {
                    // The first dialog block already covers "Autentica" and "Index" URLs, so in
                    // practice this block adds the "publica" case, which opens the dialog without
                    // checking IsFinishing.
                    if (url.Contains("Autentica") || url.Contains("Index"))
                    {
                        if (contextWebLoadActivity.IsFinishing == false)
                        {
                            Drawable progressDrawable = imagem(Resource.Drawable.mobile_loading);
                            aux.CriarLoad(progressDrawable, true);
                            aux.CriarLoad(null, true);
                            mostrarProgresso = true;
                        }
                    }
                    else if (url.Contains("publica"))
                    {
                        Drawable progressDrawable = imagem(Resource.Drawable.mobile_loading);
                        aux.CriarLoad(progressDrawable, true);
                        aux.CriarLoad(null, true);
                        mostrarProgresso = true;
                    }
                }
                // Attachment links are downloaded, not displayed. The dialog closes, permission is
                // requested if missing with the URL as second entry, and startDownload runs right
                // away without waiting for the answer.
                if (url.Contains("https://apianexo.condominio.example/api/anexo/arquivo?id"))
                {
                    view.StopLoading();
                    aux.CriarLoad(null, false);

                    Permission checkSelfPermission = ContextCompat.CheckSelfPermission(contextWebLoadActivity, Android.Manifest.Permission.WriteExternalStorage);
                    if (checkSelfPermission.ToString() == "Denied")
                    {
                        //mostra um Pop-up para o Usuario dar a permissão de escritas
                        ActivityCompat.RequestPermissions(contextWebLoadActivity, new String[] { Android.Manifest.Permission.WriteExternalStorage, url }, 0);
                    }

                    auxLib.startDownload(url);
                    return true;
                }
                // Logout. Unless the session began on a "publica" URL, the autologin database
                // named after the Banco string is opened, InativarNIU runs for that bank and all
                // stored rows are deleted. The user then goes back to login and this activity
                // closes.
                if (url.Contains("Sair"))
                {
                    if (urlInicial.Contains("publica") == false)
                    {
                        var db = new Database();
                        db.CriarDatabase("Autologin" + contextWebLoadActivity.GetString(Resource.String.Banco));
                        var mainLib = new MainLib(contextWebLoadActivity, contextWebLoadActivity);
                        mainLib.InativarNIU(contextWebLoadActivity.GetString(Resource.String.Banco));
                        db.DeletarTodos();
                    }
                    aux.CriarLoad(null, false);
                    aux.ChamarLogin();
                    contextWebLoadActivity.Finish();
                    view.StopLoading();
                    return true;
                }
                // Loads /Home/Index in this WebView, then opens the other app screen. There is no
                // return, so the "copy=" check below still runs.
                if (url.Contains("chamarapp"))
                {
                    view.LoadUrl("http://app.condominio.example/Home/Index");
                    auxLib.ChamarIcondominio();
                }
                else if (url.Contains("latitude"))
                {
                    aux.CriarLoad(null, false);
                    view.StopLoading();
                    auxLib.ChamarMaps(url);
                }
                else if (url.Contains("dl=1"))
                {
                    // A "dl=1" URL asks for write permission with the URL packed into the request.
                    // ChamarPDF runs right after, and OnRequestPermissionsResult calls it again
                    // with permissions[1] if the user grants.
                    Permission checkSelfPermission = ContextCompat.CheckSelfPermission(contextWebLoadActivity, Android.Manifest.Permission.WriteExternalStorage);
                    if (checkSelfPermission.ToString() == "Denied")
                    {
                        //mostra um Pop-up para o Usuario dar a permissão de escritas
                        ActivityCompat.RequestPermissions(contextWebLoadActivity, new String[] { Android.Manifest.Permission.WriteExternalStorage, url }, 0);
                    }

                    auxLib.ChamarPDF(url);
                    return true;
                }
                // A "copy=" URL stops loading and its bill code is copied from the URL.
                if (url.Contains("copy="))
                {
                    view.StopLoading();
                    auxLib.CopiarBoletoUrl(url);
                }
                else if (url.Contains("RedirectVinculo") || url.Contains("Autentica") || url.Contains("Index")
                    || url.Contains("PainelAcessoAdm") || url.Contains("PainelAdm") || url.Equals("http://app.condominio.example/")
                    || url.Equals("http://m.condominio.example/"))
                {
                    // Whitelisted app pages are let through to the base OnPageStarted, and the
                    // final false lets the WebView load them.
                    base.OnPageStarted(view, url, favicon);
                }
                else if (auxLib.abrirNavegadorExterno(url))
                {
                    // Any other URL that abrirNavegadorExterno accepts opens outside the app. If
                    // it is not accepted, false keeps it in the WebView.
                    view.StopLoading();
                    mostrarProgresso = false;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Sets up the WebView, both clients and the start URL.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.WebApp);
                //pasta java um webview
                webApp = FindViewById<WebView>(Resource.Id.webapp);
                //pasta web libera navegador para o aplicativo
                webApp.Settings.JavaScriptEnabled = true;
                webApp.Settings.DatabaseEnabled = true;
                webApp.Settings.DomStorageEnabled = true;
                // Clearing cache and history means each start fetches fresh pages, and the back
                // key cannot return to pages from earlier runs.
                webApp.ClearCache(true);
                webApp.ClearHistory();
    
                
                webApp.Settings.JavaScriptCanOpenWindowsAutomatically = true;
                Android.Webkit.CookieManager cookieManager = Android.Webkit.CookieManager.Instance;
                // Third-party cookies are enabled for this WebView only.
                cookieManager.SetAcceptThirdPartyCookies(webApp, true);
                webApp.SetWebViewClient(new WebViewClient());
                //cria umas classe MyWebapp no qual ;e colocado os redirecionamento
                webApp.SetWebViewClient(new MyWebapp(this));
                // The chrome client is what makes file inputs call OnShowFileChooser.
                webApp.SetWebChromeClient(new CustomWebChromeClient(this));
                
                // This is a static setting, so remote debugging is turned on for every WebView in
                // the process.
                WebView.SetWebContentsDebuggingEnabled(true);

                //pasta pega a string que recebe a url
                url = Intent.GetStringExtra("URL") ?? "Data not available";
                webApp.LoadUrl(url);
            }
            catch(Android.Content.Res.Resources.NotFoundException nfe) { System.Console.WriteLine(nfe); throw; }
        }

        /// <summary>
        /// Delivers chooser or camera results to the page callback stored in mUploadMessage.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
          
            
                Java.IO.File f = null;
                // Rebuilds the last camera file from the static path so a photo result can be
                // turned into a URI.
                if (pictureFilePath != null)
                {
                    f = new Java.IO.File(pictureFilePath);
                }
                //intent de camera de photo caso for null da clean no uploaded
                if (resultCode == Result.Canceled)
                {
                    // On cancel the callback gets null, which lets the page's file input be used
                    // again. This runs before the request code is checked.
                    mUploadMessage.OnReceiveValue(null);
                    f = null;
                    return;
                }
            //recebe a informação da autorização da camera caso for retorna null sem a camera carregar
            if (requestCode == FILECHOOSER_RESULTCODE)
            {
                // Exceptions are caught and only their message is printed, then mUploadMessage is
                // still set to null below.
                try
                {
                    Android.Net.Uri[] result = null;
                    if (mUploadMessage == null)
                    {
                        mUploadMessage.OnReceiveValue(null);
                        return;
                    }
                    //caso retorne a camera bão é caso a opção da ultima opção tenha sido a camera ativa é captura a imagem
                    if (data == null && f != null)
                    {
                        result = new Android.Net.Uri[1] { Android.Net.Uri.FromFile(f) };
                        mUploadMessage.OnReceiveValue(result);
                        f = null;
                        return;
                    }
                    //caso for retornado nada ela vai acaba entregando uma obj vazia
                    if (data.ClipData != null)
                    {
                        // Several gallery picks come back in ClipData. For example, 3 picks give a
                        // 3-element array built in pick order.
                        int count = data.ClipData.ItemCount;
                        result = new Android.Net.Uri[count];
                        for (int i = 0; i < count; i++)
                        {
                            var item = data.ClipData.GetItemAt(i);
                            result[i] = item.Uri;
                        }
                    }
                    else if (data.Data == null && f != null)
                    {
                        // No data URI but a known camera file means the photo itself is returned.
                        result = new Android.Net.Uri[1] { Android.Net.Uri.FromFile(f) };
                        mUploadMessage.OnReceiveValue(result);
                        return;
                    }
                    else
                    {
                        // A single pick is returned only when the result is OK. Any other code
                        // gives null.
                        result = data == null || resultCode != Result.Ok
                             ? null
                             : new Android.Net.Uri[] { data.Data };
                    }

                    mUploadMessage.OnReceiveValue(result);
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine("Eror OnActivityResult: " + ex.Message);
                }
                // Cleared after every chooser result so the next file input starts with its own
                // callback.
                mUploadMessage = null;
            }
        }

        //pede permissão do celular
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Code 0 is shared by the PDF, attachment and chooser permission requests.
            AuxiliarLib auxLib = new AuxiliarLib(this);
            switch (requestCode)
            {
                //caso dar permissão passa no arquivo pdf do aruqivo download caso não fique em tela branca
                //case 0: se for deixa padrão pq no no camera é case 0 também
                case 0:
                    // Only the PDF and attachment requests pack a URL, giving two entries. The
                    // chooser request has one entry, so the length check keeps a granted chooser
                    // permission from opening anything.
                    if (grantResults.Length > 0 && grantResults[0] == Permission.Granted && permissions.Length > 1)
                    {
                        auxLib.ChamarPDF(permissions[1]);
                    }
                    return;
            }
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        //caso for web ao clicar voltar a navegação volta a pgina atras
        public override bool OnKeyDown(Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
        {
            // Back steps through WebView history while there is any. On the first page the default
            // handling applies.
            if (keyCode == Android.Views.Keycode.Back && webApp.CanGoBack())
            {
                webApp.GoBack();
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }
    }
}
