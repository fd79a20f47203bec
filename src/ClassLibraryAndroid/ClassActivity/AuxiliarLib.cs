using Android.App;
using Android.Content;
using Android.Net;
using Android.Webkit;
using Android.Widget;

namespace ClassLibraryAndroid.ClassActivity
{
    public class AuxiliarLib
    {
        private Activity activity;

        public AuxiliarLib(Activity activity)
        {
            this.activity = activity;
        }

        //valida se o celular tem uma rede conectada
        public bool ValidarConexao()
        {
            ConnectivityManager connectivityManager = (ConnectivityManager)activity.GetSystemService(Context.ConnectivityService);
            NetworkInfo networkInfo = connectivityManager.ActiveNetworkInfo;
            return networkInfo != null && networkInfo.IsConnected;
        }

        //abre o discador com o numero do tel:
        public void ChamarTelefone(string url)
        {
            activity.StartActivity(new Intent(Intent.ActionDial, Android.Net.Uri.Parse(url)));
        }

        //abre o maps na latitude e longitude da url
        public void ChamarMaps(string url)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse(url);
            string local = uri.GetQueryParameter("latitude") + "," + uri.GetQueryParameter("longitude");
            activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("geo:" + local + "?q=" + local)));
        }

        //copia o codigo do boleto que vem depois do copy=
        public void CopiarBoletoUrl(string url)
        {
            string codigo = Android.Net.Uri.Parse(url).GetQueryParameter("copy");
            ClipboardManager clipboard = (ClipboardManager)activity.GetSystemService(Context.ClipboardService);
            clipboard.PrimaryClip = ClipData.NewPlainText("Boleto", codigo);
            Toast.MakeText(activity, "Código do boleto copiado!", ToastLength.Short).Show();
        }

        //abre o app iCondominio, ou a pagina dele na Play Store quando nao esta instalado
        public void ChamarIcondominio()
        {
            string pacote = "br.com.elberio.icondominio";
            Intent intent = activity.PackageManager.GetLaunchIntentForPackage(pacote)
                ?? new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + pacote));
            activity.StartActivity(intent);
        }

        public void startDownload(string url)
        {
            Baixar(url, null);
        }

        public void ChamarPDF(string url)
        {
            Baixar(url, "application/pdf");
        }

        //baixa a url com o cookie do site para a pasta Downloads, avisando quando terminar
        private void Baixar(string url, string tipo)
        {
            DownloadManager.Request request = new DownloadManager.Request(Android.Net.Uri.Parse(url));
            if (tipo != null)
                request.SetMimeType(tipo);
            request.AddRequestHeader("cookie", CookieManager.Instance.GetCookie(url));
            request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);
            request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, URLUtil.GuessFileName(url, null, tipo));
            DownloadManager downloadManager = (DownloadManager)activity.GetSystemService(Context.DownloadService);
            downloadManager.Enqueue(request);
        }

        //url fora do site abre no navegador
        public bool abrirNavegadorExterno(string url)
        {
            string host = Android.Net.Uri.Parse(url).Host ?? "";
            if (host == "condominio.example" || host.EndsWith(".condominio.example"))
                return false;
            activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
            return true;
        }
    }
}
