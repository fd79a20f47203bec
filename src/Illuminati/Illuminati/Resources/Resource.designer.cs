// Os ids dos recursos em Resources/, como o aapt os gera (R.java) e o Xamarin os mantém.
namespace Illuminati
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int mobile_loading = 0x7f020000;
        }

        public partial class Id
        {
            public const int tentarNovamente = 0x7f070000;
            public const int webapp = 0x7f070001;
        }

        public partial class Layout
        {
            public const int ErrorConexao = 0x7f030000;
            public const int WebApp = 0x7f030001;
            public const int WebConteudo = 0x7f030002;
        }

        public partial class String
        {
            public const int Banco = 0x7f050001;
        }
    }
}
