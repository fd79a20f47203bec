/*
 * Shows a portrait WebView that loads the address given in the starting intent's "URL" extra and
 * sends every navigation through the nested WebViewClient. That client checks each URL in
 * ShouldOverrideUrlLoading and OnPageStarted. The two site root addresses send the user to login
 * and close the activity, and tel: links go to the dialer. Markers inside the URL start a PDF
 * download, a bill-code copy, a maps view or another app screen. A mostrarProgresso flag, shared
 * with OnPageFinished and OnReceivedError, keeps the loading dialog from opening twice and closes
 * it when a page ends or fails. When storage permission is missing, the PDF URL travels inside the
 * permission request and is read back in OnRequestPermissionsResult.
 */
using System;
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Content.PM;
using Android.Widget;
using ClassLibraryAndroid.Dao.Conexao;
using Android.Net;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Support.V4.Util;
using ClassLibraryAndroid.ClassActivity;
using Android.Graphics.Drawables;

namespace Illuminati.ClassActivity
{
    [Activity(Theme = "@style/Theme.NoTitle", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WebConteudoActivity : Activity
    {
        /// <summary>
        /// Set in OnCreate and read by OnKeyDown to step back through the page history.
        /// </summary>
        WebView webConteudo;

        public class MyWebConteudo : WebViewClient
        {
            public Activity contextWebConteudoActivity;
            /// <summary>
            /// True while the loading dialog opened by this client is showing. It is checked before
            /// opening another dialog and cleared when a page finishes, fails or turns out to be a
            /// tel: link.
            /// </summary>
            private bool mostrarProgresso;
            private string urlInicial;
            /// <summary>
            /// 0 until the first OnPageStarted stores its URL in urlInicial, then 1, so later pages
            /// leave urlInicial unchanged.
            /// </summary>
            private int primeiraVez;
            /// <summary>
            /// The constructor only stores the activity, so aux and auxLib are created lazily by
            /// whichever callback runs first.
            /// </summary>
            private Auxiliar aux;
            private AuxiliarLib auxLib;

            public MyWebConteudo(Activity contextWebConteudoActivity)
            {
                this.contextWebConteudoActivity = contextWebConteudoActivity;
            }

            //retorna imagem gif do Load
            public Drawable imagem(int id)
            {
                // Sdk is the API level as text, for example "21", converted to int.
                // Activity.GetDrawable(int) exists only from API 21, so older devices load the
                // same mobile_loading drawable through ContextCompat.
                int version = System.Convert.ToInt32(Android.OS.Build.VERSION.Sdk);
                Drawable imagem;
                if (version >= 21)
                {
                    imagem = contextWebConteudoActivity.GetDrawable(Resource.Drawable.mobile_loading);
                }
                else
                {
                    imagem = ContextCompat.GetDrawable(contextWebConteudoActivity, Resource.Drawable.mobile_loading);
                }
                return imagem;
            }

            /// <summary>
            /// Returning true tells the WebView the app has dealt with the URL itself. Returning
            /// false lets the WebView continue with it.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                //intancias caso for null
                if (aux == null)
                    aux = new Auxiliar(contextWebConteudoActivity);

                if (auxLib == null)
                    auxLib = new AuxiliarLib(contextWebConteudoActivity);

                // Either root address stops the page, opens the login screen through Auxiliar and
                // closes this activity. Returning true keeps the WebView from loading it.
                if (url.Equals("http://app.condominio.example/") || url.Equals("http://m.condominio.example/"))
                {
                    view.StopLoading();
                    aux.ChamarLogin();
                    contextWebConteudoActivity.Finish();
                    return true;
                }
                //cria uma dailog de carregamento
                if (!mostrarProgresso)
                {
                    // Opens the loading dialog with the loader drawable, then calls CriarLoad
                    // again with a null drawable. Setting the flag stops later redirects from
                    // reopening it until OnPageFinished clears it.
                    Drawable progressDrawable = imagem(Resource.Drawable.mobile_loading);
                    aux.CriarLoad(progressDrawable, true);
                    aux.CriarLoad(null, true);
                    mostrarProgresso = true;
                }
                //valida caso conter tel na url se for diretiona para o discador
                if (url.Contains("tel:"))
                {
                    // A tel: address is never loaded, so no OnPageFinished will follow. The dialog
                    // opened just above is closed here and the number is handed to the dialer.
                    view.StopLoading();
                    auxLib.ChamarTelefone(url);
                    aux.CriarLoad(null, false);
                    mostrarProgresso = false;
                    return true;
                }

                view.LoadUrl(url);
                return false;
            }
            //mesma coisa que ShouldOverrideUrlLoading poem so qui quando entra na pagina
            public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
            {
                //intancias caso for null
                if (aux == null)
                    aux = new Auxiliar(contextWebConteudoActivity);

                if (auxLib == null)
                    auxLib = new AuxiliarLib(contextWebConteudoActivity);

                // Same root-address check as in ShouldOverrideUrlLoading, but with no return, so
                // the checks below still run on this URL after Finish is called.
                if (url.Equals("http://app.condominio.example/") || url.Equals("http://m.condominio.example/"))
                {
                    view.StopLoading();
                    aux.ChamarLogin();
                    contextWebConteudoActivity.Finish();
                }
                //caso for entre valida pega a url de seguraça
                if (primeiraVez == 0)
                {
                    //pega url de entrada vem do List do task
                    urlInicial = url;
                    primeiraVez = 1;
                }
                //caso conexao cai mostra um error de rediação
                if (auxLib.ValidarConexao() == false)
                {
                    // With no connection, an error screen for the URL is shown, this activity
                    // finishes and the dialog is closed. The return skips every URL check below.
                    view.StopLoading();
                    aux.ChamarErrorConexao(url);

                    contextWebConteudoActivity.Finish();
                    aux.CriarLoad(null, false);
                    mostrarProgresso = false;
                    return;
                }
                //cria uma dialog de carregamento
                if (!mostrarProgresso)
                {
                    Drawable progressDrawable = imagem(Resource.Drawable.mobile_loading);
                    aux.CriarLoad(progressDrawable, true);
                    aux.CriarLoad(null, true);
                    mostrarProgresso = true;
                }
                //segurança para casoe renderizar antes do Task em casa de log off
                if (url.Contains("/Home/Index"))
                {
                    // A /Home/Index URL closes the dialog and this activity before that page
                    // renders.
                    aux.CriarLoad(null, false);
                    contextWebConteudoActivity.Finish();
                    view.StopLoading();
                    return;
                }
                //caso conter "dl=1"  url é pdf
                if (url.Contains("dl=1"))
                {
                    // A "dl=1" URL is a file download. If write permission is missing, the URL is
                    // placed as the second entry of the permission array with request code 0.
                    // OnRequestPermissionsResult then reads it back from permissions[1]. The
                    // return also skips base.OnPageStarted.
                    Permission checkSelfPermission = ContextCompat.CheckSelfPermission(contextWebConteudoActivity, Android.Manifest.Permission.WriteExternalStorage);
                    if (checkSelfPermission.ToString() == "Denied")
                    {
                        //mostra um Pop-up para o Usuario dar a permissão de escritas
                        ActivityCompat.RequestPermissions(contextWebConteudoActivity, new String[] { Android.Manifest.Permission.WriteExternalStorage , url }, 0);
                        return;
                    }
                    // With permission already held, the PDF opens at once, and the checks below
                    // still run on the same URL.
                    auxLib.ChamarPDF(url);
                }
                //caso conter "copy=" url é copia e cola de boleto
                if (url.Contains("copy="))
                {
                    // A "copy=" URL stops loading and its bill code is copied from the URL.
                    view.StopLoading();
                    auxLib.CopiarBoletoUrl(url);
                }
                //caso conter url é pra mostrar o char de icondominio
                if (url.Contains("chamarapp"))
                {
                    // Loading /Home/Index here triggers another OnPageStarted, which reaches the
                    // /Home/Index branch above and closes this activity.
                    view.LoadUrl("http://app.condominio.example/Home/Index");
                    auxLib.ChamarIcondominio();
                }
                //caso conter url mostra a localizacao no maps e retira o alert de localizacao
                if (url.Contains("latitude"))
                {
                    // A URL containing "latitude" is not shown in the WebView. It is opened as a
                    // location in maps.
                    view.StopLoading();
                    auxLib.ChamarMaps(url);
                }

                base.OnPageStarted(view, url, favicon);
            }

            public override void OnPageFinished(WebView view, string url)
            {
                //fechar caixa de dialogo
                if (mostrarProgresso)
                {
                    // The flag is only set after aux has been created, so aux is not null here.
                    aux.CriarLoad(null, false);
                    mostrarProgresso = false;
                }
                base.OnPageFinished(view, url);
            }

            /// <summary>
            /// An error can arrive before any page has started, so aux may still need creating. The
            /// failing URL is shown on an error screen and this activity closes.
            /// </summary>
            public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
            {
                if (aux == null)
                    aux = new Auxiliar(contextWebConteudoActivity);

                view.StopLoading();
                aux.ChamarErrorConexao(failingUrl);

                contextWebConteudoActivity.Finish();
                aux.CriarLoad(null, false);
                mostrarProgresso = false;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.WebConteudo);
                //pasta java um webview
                webConteudo = FindViewById<WebView>(Resource.Id.webapp);

                // Pages need scripts to run. The client set next handles all navigation rules.
                webConteudo.Settings.JavaScriptEnabled = true;
                webConteudo.SetWebViewClient(new WebViewClient());
                webConteudo.SetWebViewClient(new MyWebConteudo(this));
                //pasta pega a string que recebe a url
                var url = Intent.GetStringExtra("URL") ?? "Data not available";
                // Without a "URL" extra, the fallback text is passed to LoadUrl unchanged.
                webConteudo.LoadUrl(url);
            }
            catch (Android.Content.Res.Resources.NotFoundException nfe) { Console.WriteLine(nfe); throw; }
        }
        //pede permissão do celular
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Request code 0 is the one used by the PDF permission request in OnPageStarted.
            // grantResults[0] answers the storage permission, and permissions[1] carries the PDF
            // URL that was packed into the request.
            AuxiliarLib auxLib = new AuxiliarLib(this);
            switch (requestCode)
            {
                case 0:
                    if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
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
            // Back steps through the WebView history while there is any. On the first page it
            // falls to the default, which leaves the activity.
            if (keyCode == Android.Views.Keycode.Back && webConteudo.CanGoBack())
            {
                webConteudo.GoBack();
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }
    }
}
