/*
 * Helpers bound to one activity. They start WebloadActivity on the site's start page or
 * ErrorConexaoActivity on a given URL, and check whether a package is installed. They also show or
 * hide one loading dialog, which each instance creates on its first show and reuses afterwards.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;

namespace Illuminati.ClassActivity
{
    public class Auxiliar
    {
        private Activity activity;
        private ProgressDialog carregando;

        public Auxiliar(Activity activity)
        {
            this.activity = activity;
        }

        //o login é o do proprio site
        public void ChamarLogin()
        {
            Intent intent = new Intent(activity, typeof(WebloadActivity));
            intent.PutExtra("URL", "http://app.condominio.example/");
            activity.StartActivity(intent);
        }

        //mostra a caixa de carregamento com o gif, ou fecha ela
        public void CriarLoad(Drawable imagem, bool mostrar)
        {
            if (!mostrar)
            {
                // Hiding before anything was shown does nothing.
                carregando?.Dismiss();
                return;
            }
            if (carregando == null)
            {
                carregando = new ProgressDialog(activity);
                carregando.SetCancelable(false);
            }
            // A null image keeps whatever drawable an earlier call set.
            if (imagem != null)
                carregando.SetIndeterminateDrawable(imagem);
            carregando.Show();
        }

        //abre a tela de erro de conexao que tenta a url de novo
        public void ChamarErrorConexao(string url)
        {
            Intent intent = new Intent(activity, typeof(ErrorConexaoActivity));
            intent.PutExtra("URL", url);
            activity.StartActivity(intent);
        }

        public bool IsAppInstalled(string pacote)
        {
            try
            {
                // The package counts as installed when this lookup does not throw
                // NameNotFoundException; other exceptions still propagate.
                activity.PackageManager.GetPackageInfo(pacote, PackageInfoFlags.Activities);
                return true;
            }
            catch (PackageManager.NameNotFoundException)
            {
                return false;
            }
        }
    }
}
