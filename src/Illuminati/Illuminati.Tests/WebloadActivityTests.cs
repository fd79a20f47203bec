/*
 * Checks how the main screen's WebView routes taps. Each test opens MainActivity, or
 * WebloadActivity with a URL extra, on a blank device, taps links, and asserts on what
 * Device.Asked recorded (intents, downloads, clips, dialogs, requests for a result) and on the
 * screens and history left. Site links are expected to stay in the WebView, with the root,
 * chamarapp and Sair sent to Home/Index. Requests made for a result are answered through
 * Device.GrantPermissions and Device.Return, each of which takes the latest unanswered request of
 * its kind.
 */
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using ClassLibraryAndroid.Dao.Conexao;
using ClassLibraryAndroid.Dao.Models;
using ClassLibraryAndroid.Dao.Models.Push;
using Illuminati.ClassActivity;
using Xunit;

namespace Illuminati.Tests
{
    public class WebloadActivityTests : Aparelho
    {
        const string Inicio = Site + "Home/Index";
        const string Permissao = Manifest.Permission.WriteExternalStorage;
        /// <summary>
        /// Compared through ToString against Device.Asked: exactly the loading dialog shown, then
        /// dismissed.
        /// </summary>
        static readonly string[] Carregando = { "ProgressDialog mobile_loading.gif", "Dismiss ProgressDialog mobile_loading.gif" };

        [Fact]
        public void LauncherAbreOSiteComCarregamento()
        {
            var web = Abrir(typeof(MainActivity));
            Assert.IsType<WebloadActivity>(Assert.Single(Device.Activities));
            Assert.True(web.Settings.JavaScriptEnabled && web.Settings.DomStorageEnabled);
            Assert.Equal(Carregando, Device.Asked.Select(p => p.ToString()));

            Device.Reset();
            Abrir(typeof(WebloadActivity), Site + "publica/Avisos");
            // Opening WebloadActivity directly, with a URL, is expected to record the same pair.
            Assert.Equal(Carregando, Device.Asked.Select(p => p.ToString()));
        }

        [Fact]
        public void PlayStoreAssembleiaEWhatsAppAbremFora()
        {
            var web = Abrir(typeof(MainActivity));
            string[] links =
            {
                "https://play.google.com/store/apps/details?id=br.com.exemplo",
                Site + "Assembleia/ASSEMBLEIALINKLIVE",
                "https://api.whatsapp.com/send?phone=5511900000000&text=Ol%C3%A1%2C%20gostaria%20de%20informa%C3%A7%C3%B5es%20sobre%20produtos%20e%20servi%C3%A7os%20de%20Conveni%C3%AAncias"
            };
            foreach (var link in links)
                web.Tap(link);
            // Each link leaves as ACTION_VIEW with its exact URL, including the Assembleia link on
            // the site's own host, and the WebView stays on Home/Index.
            Assert.Equal(links, Links);
            Assert.All(Intents, i => Assert.Equal(Intent.ActionView, i.Action));
            Assert.Equal(Inicio, web.Url);
        }

        [Fact]
        public void ZoomAbreOAppOuAPlayStore()
        {
            var web = Abrir(typeof(MainActivity));
            // With us.zoom.videomeetings absent from Installed, the store page with hl=pt_BR is
            // expected. Once it is added, the zoomus link itself is asked.
            web.Tap("zoomus://zoom.us/j/123");
            Device.Installed.Add("us.zoom.videomeetings");
            web.Tap("zoomus://zoom.us/j/123");
            Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=us.zoom.videomeetings&hl=pt_BR", "zoomus://zoom.us/j/123" }, Links);
        }

        [Fact]
        public void RaizDoSiteVaiParaOInicio()
        {
            var web = Abrir(typeof(MainActivity));
            web.Tap(Site + "Boletos");
            // The root of the m. host loads Home/Index, so Url ends there and not on Boletos.
            web.Tap("http://m.condominio.example/");
            Assert.Equal(Inicio, web.Url);
        }

        [Fact]
        public void TelAbreODiscador()
        {
            Abrir(typeof(MainActivity)).Tap("tel:+551130000000");
            Assert.Equal((Intent.ActionDial, "tel:+551130000000"), (Intents.Single().Action, Links[0]));
        }

        [Fact]
        public void SemConexaoOuErroDaPaginaAbreATelaDeErro()
        {
            var web = Abrir(typeof(MainActivity));
            // The tap happens offline. The error screen is expected to be the only screen, keeping
            // the URL to retry.
            Device.Connected = false;
            web.Tap(Site + "Boletos");
            var erro = Assert.IsType<ErrorConexaoActivity>(Assert.Single(Device.Activities));
            Assert.Equal(Site + "Boletos", erro.Intent.GetStringExtra("URL"));

            Device.Connected = true;
            // With the connection back, tentarNovamente is expected to reopen WebloadActivity
            // alone, on the stored URL.
            erro.FindViewById<Button>(Resource.Id.tentarNovamente).PerformClick();
            Assert.IsType<WebloadActivity>(Assert.Single(Device.Activities));
            Assert.Equal(Site + "Boletos", WebDoTopo.Url);

            // A page error gives the same result, with failingUrl as the URL to retry.
            WebDoTopo.WebViewClient.OnReceivedError(WebDoTopo, ClientError.HostLookup, "", Site + "Reservas");
            Assert.Equal(Site + "Reservas", Assert.IsType<ErrorConexaoActivity>(Assert.Single(Device.Activities)).Intent.GetStringExtra("URL"));
        }

        [Fact]
        public void AnexoEBaixadoComOCookieEPedePermissao()
        {
            string anexo = "https://apianexo.condominio.example/api/anexo/arquivo?id=42";
            // The cookie is kept for the anexo host, cut at ';', so GetCookie for this URL gives
            // "sessao=abc".
            CookieManager.Instance.SetCookie(anexo, "sessao=abc; path=/");
            var web = Abrir(typeof(MainActivity));
            // Before the permission is in Granted, the tap is expected to enqueue the download and
            // also ask for the permission. The tap after it is added only downloads, hence one
            // request and two downloads.
            web.Tap(anexo);
            Device.Granted.Add(Permissao);
            web.Tap(anexo);
            // The request names hold the permission followed by the URL itself.
            Assert.Equal(new[] { Permissao, anexo }, ParaResultado.Single().Intent.Extras[Device.PermissionNames]);
            var baixados = Device.Asked.OfType<DownloadManager.Request>();
            Assert.Equal(2, baixados.Count());
            // The last segment "arquivo" has no dot and no MIME type is set, so GuessFileName
            // gives "arquivo.bin".
            Assert.All(baixados, d => Assert.Equal((anexo, "Download/arquivo.bin", "sessao=abc"), (d.Uri.ToString(), d.Destination, d.Headers["cookie"])));
        }

        [Fact]
        public void SairLimpaOAutologinInativaONIUEAbreOLogin()
        {
            Abrir(typeof(MainActivity));
            // Both files take their name from the Banco resource, the autologin one with an
            // "Autologin" prefix. CriarDatabase creates any missing tables.
            string banco = Device.Top.GetString(Resource.String.Banco);
            var (autologin, push) = (new Database(), new Database());
            autologin.CriarDatabase("Autologin" + banco);
            push.CriarDatabase(banco);
            // The same Sair link is tapped from two starting pages. From publica/Avisos, the
            // autologin row and NIU.Ativo are expected to survive. From Home/Index, autologin is
            // emptied and the NIU turns inactive.
            foreach (var inicio in new[] { "publica/Avisos", "Home/Index" })
            {
                // Rows are reset on each pass, so the checks below depend only on this pass's
                // Sair.
                autologin.Conexao.DeleteAll<Autologin>();
                autologin.Conexao.Insert(new Autologin());
                push.Conexao.DeleteAll<NIU>();
                push.Conexao.Insert(new NIU { Ativo = true });
                var web = Abrir(typeof(WebloadActivity), Site + inicio);
                var tela = Device.Top;
                web.Tap(Site + "Home/Sair");
                // Sair finishes the screen it was tapped on and leaves a new top WebView on
                // Home/Index.
                Assert.True(tela.IsFinishing);
                Assert.Equal(Inicio, WebDoTopo.Url);
                bool publica = inicio.Contains("publica");
                Assert.Equal(publica ? 1 : 0, autologin.Conexao.Table<Autologin>().Count());
                Assert.Equal(publica, push.Conexao.Table<NIU>().Single().Ativo);
            }
        }

        [Fact]
        public void ChamarAppVaiParaOInicioEAbreOICondominio()
        {
            var web = Abrir(typeof(MainActivity));
            web.Tap(Site + "Boletos");
            // The package is not yet in Installed, so its store page is asked. Either way the
            // WebView goes to Home/Index.
            web.Tap(Site + "chamarapp");
            Assert.Equal(Inicio, web.Url);
            Device.Installed.Add("br.com.elberio.icondominio");
            web.Tap(Site + "chamarapp");
            // The second intent is a launch intent for the installed package and has no data,
            // hence the null link.
            Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=br.com.elberio.icondominio", null }, Links);
            Assert.Equal((Intent.ActionMain, "br.com.elberio.icondominio"), (Intents[1].Action, Intents[1].Package));
        }

        [Fact]
        public void LatitudeAbreOMaps()
        {
            Abrir(typeof(MainActivity)).Tap(Site + "Portaria?latitude=-23.55&longitude=-46.63");
            // Latitude and longitude are joined as "lat,lng" and used both as the geo: point and
            // as its q query.
            Assert.Equal(new[] { "geo:-23.55,-46.63?q=-23.55,-46.63" }, Links);
        }

        [Fact]
        public void PdfEBaixadoEDeNovoQuandoAPermissaoEDada()
        {
            string pdf = "https://www.dropbox.com/s/abc/boleto.pdf?dl=1";
            Abrir(typeof(MainActivity)).Tap(pdf);
            // The tap both enqueues the download and asks for permission. The grant enqueues the
            // same download again, hence two.
            Assert.Single(ParaResultado);
            Device.GrantPermissions();
            var baixados = Device.Asked.OfType<DownloadManager.Request>();
            Assert.Equal(2, baixados.Count());
            // "boleto.pdf" already has a dot, so GuessFileName keeps it, and the MIME type is set
            // to application/pdf.
            Assert.All(baixados, d => Assert.Equal((pdf, "application/pdf", "Download/boleto.pdf"), (d.Uri.ToString(), d.MimeType, d.Destination)));
        }

        [Fact]
        public void CopyCopiaOCodigoDoBoleto()
        {
            // The %20 in the copy parameter is decoded, so the clip holds the code with a space.
            // One toast confirms the copy.
            Abrir(typeof(MainActivity)).Tap(Site + "Boleto?copy=34191.79001%2001043.510047");
            Assert.Equal("34191.79001 01043.510047", Device.Asked.OfType<ClipData>().Single().GetItemAt(0).Text);
            Assert.Single(Device.Asked.OfType<Toast>());
        }

        [Fact]
        public void OutroSiteAbreNoNavegadorEOSiteFica()
        {
            var web = Abrir(typeof(MainActivity));
            // A host outside the site goes out as ACTION_VIEW. The site link after it still loads
            // in the WebView.
            web.Tap("https://www.prefeitura.example/iptu");
            web.Tap(Site + "Reservas");
            Assert.Equal((Intent.ActionView, "https://www.prefeitura.example/iptu"), (Intents.Single().Action, Links[0]));
            Assert.Equal(Site + "Reservas", web.Url);
        }

        [Fact]
        public void InputDeArquivoOfereceCameraEGaleria()
        {
            var web = Abrir(typeof(MainActivity));
            var entrada = new Entrada();
            // Before the permission, the chooser returns false and only the permission request is
            // made. After the grant, each call in Escolher returns true.
            Assert.False(web.WebChromeClient.OnShowFileChooser(web, entrada, null));
            Assert.Equal(Device.RequestPermissions, ParaResultado.Single().Intent.Action);
            Device.GrantPermissions();

            Escolher(web, entrada, "Camera");
            var camera = ParaResultado.Last().Intent;
            Assert.Equal(MediaStore.ActionImageCapture, camera.Action);
            string foto = Path.GetFileName(camera.Extras[MediaStore.ExtraOutput].ToString());
            // Camera Ok with no data: the input is expected to get the output file's URI.
            Device.Return(Result.Ok, null);

            Escolher(web, entrada, "Galeria");
            // The gallery request wraps, under ExtraIntent, an ACTION_GET_CONTENT intent for any
            // type.
            var galeria = (Intent)ParaResultado.Last().Intent.Extras[Intent.ExtraIntent];
            Assert.Equal((Intent.ActionGetContent, "*/*"), (galeria.Action, galeria.Type));
            // A single pick comes back as the intent's data.
            Device.Return(Result.Ok, new Intent(null, Android.Net.Uri.Parse("content://media/1")));

            Escolher(web, entrada, "Galeria");
            // Several picks come back as ClipData items with null data, and the input should get
            // every URI in order.
            var varias = new Intent(null, (Android.Net.Uri)null) { ClipData = ClipData.NewRawUri("", Android.Net.Uri.Parse("content://media/2")) };
            varias.ClipData.AddItem(new ClipData.Item(Android.Net.Uri.Parse("content://media/3")));
            Device.Return(Result.Ok, varias);

            Escolher(web, entrada, "Camera");
            // A cancelled camera is expected to hand the input null.
            Device.Return(Result.Canceled, null);

            var valores = entrada.Valores.Select(v => v == null ? null : string.Join(" ", (object[])v));
            string arquivo = "file://" + Path.Combine(Device.Storage, "files", "Pictures", foto);
            Assert.Equal(new[] { arquivo, "content://media/1", "content://media/2 content://media/3", null }, valores);
        }

        /// <summary>
        /// Opens the chooser, checks that the dialog offers exactly Camera then Galeria, and
        /// presses one. The request this makes is then answered through Device.Return.
        /// </summary>
        void Escolher(WebView web, Entrada entrada, string botao)
        {
            Assert.True(web.WebChromeClient.OnShowFileChooser(web, entrada, null));
            var dialogo = Device.Asked.OfType<AlertDialog>().Last();
            Assert.Equal(new[] { "Camera", "Galeria" }, dialogo.Buttons.Keys);
            dialogo.Press(botao);
        }

        [Fact]
        public void VoltarVoltaNoHistorico()
        {
            var web = Abrir(typeof(MainActivity));
            var tela = Device.Top;
            web.Tap(Site + "Boletos");
            var voltar = new KeyEvent(KeyEventActions.Down, Keycode.Back);
            // With two history entries, Back goes back and returns true without finishing. With
            // one entry left, the next Back finishes the screen.
            Assert.True(tela.OnKeyDown(Keycode.Back, voltar));
            Assert.Equal(Inicio, web.Url);
            Assert.False(tela.IsFinishing);
            tela.OnKeyDown(Keycode.Back, voltar);
            Assert.True(tela.IsFinishing);
        }
    }
}
