/*
 * Opens WebConteudoActivity through Device with a URL extra, taps links in its WebView, and checks
 * what the device was asked to do and which screens remain. The site root is expected to replace
 * the screen with a single WebloadActivity. Other links are expected to become device requests,
 * back steps through the history, and a lost connection or page error leaves only the error
 * screen.
 */
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Illuminati.ClassActivity;
using Xunit;

namespace Illuminati.Tests
{
    public class WebConteudoActivityTests : Aparelho
    {
        [Fact]
        public void RaizDoSiteAbreOLoginEFecha()
        {
            Abrir(typeof(WebConteudoActivity), Site);
            Assert.IsType<WebloadActivity>(Assert.Single(Device.Activities));
            Assert.Equal(Site + "Home/Index", WebDoTopo.Url);

            Device.Reset();
            // The root of the m. host also counts as the site root, even when the screen opened on
            // a deeper page.
            Abrir(typeof(WebConteudoActivity), Site + "Boleto/1").Tap("http://m.condominio.example/");
            Assert.IsType<WebloadActivity>(Assert.Single(Device.Activities));
        }

        [Fact]
        public void AbreAUrlEPassaOsLinksAoAparelho()
        {
            string pdf = "https://www.dropbox.com/s/abc/boleto.pdf?dl=1";
            var web = Abrir(typeof(WebConteudoActivity), Site + "Boleto/1");
            var tela = Device.Top;
            Assert.Equal(Site + "Boleto/1", web.Url);
            web.Tap("tel:+551130000000");
            web.Tap(pdf);
            // The PDF download waits for the storage permission: nothing is enqueued until
            // GrantPermissions answers the pending request.
            Assert.Empty(Device.Asked.OfType<DownloadManager.Request>());
            Device.GrantPermissions();
            web.Tap(Site + "Boleto/Copiar?copy=34191.79001");
            web.Tap(Site + "Portaria/Local?latitude=-23.55&longitude=-46.63");
            Assert.Equal(new[] { "tel:+551130000000", "geo:-23.55,-46.63?q=-23.55,-46.63" }, Links);
            Assert.Equal(pdf, Assert.Single(Device.Asked.OfType<DownloadManager.Request>()).Uri.ToString());
            Assert.Equal("34191.79001", Assert.Single(Device.Asked.OfType<ClipData>()).GetItemAt(0).Text);

            // Back returns true and steps the history back one entry instead of closing the
            // screen.
            Assert.True(tela.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back)));
            Assert.Equal(Site + "Boleto/1", web.Url);
            //chamarapp vai para o /Home/Index, que fecha a tela
            web.Tap(Site + "chamarapp");
            Assert.True(tela.IsFinishing);
            Assert.Equal("https://play.google.com/store/apps/details?id=br.com.elberio.icondominio", Links.Last());

            web = Abrir(typeof(WebConteudoActivity), Site + "Boleto/1");
            // Connected is read at the tap. The error screen is expected to replace every screen
            // and carry the tapped URL to retry.
            Device.Connected = false;
            web.Tap(Site + "Boleto/2");
            Assert.Equal(Site + "Boleto/2", Assert.IsType<ErrorConexaoActivity>(Assert.Single(Device.Activities)).Intent.GetStringExtra("URL"));
            Device.Reset();
            web = Abrir(typeof(WebConteudoActivity), Site + "Boleto/1");
            // A load error reported through the client is expected to leave the same single error
            // screen, with no change of connectivity.
            web.WebViewClient.OnReceivedError(web, ClientError.HostLookup, "", Site + "Boleto/1");
            Assert.IsType<ErrorConexaoActivity>(Assert.Single(Device.Activities));
        }
    }
}
