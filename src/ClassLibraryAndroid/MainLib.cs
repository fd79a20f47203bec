/*
 * Opens the named SQLite database through Database and marks the first active push registration
 * record as inactive, reporting whether there was one.
 */
using Android.App;
using Android.Content;
using ClassLibraryAndroid.Dao.Conexao;
using ClassLibraryAndroid.Dao.Models.Push;

namespace ClassLibraryAndroid
{
    public class MainLib
    {
        private Context context;
        private Activity activity;

        public MainLib(Context context, Activity activity)
        {
            this.context = context;
            this.activity = activity;
        }

        //inativa o registro de push (NIU) do aparelho no banco, retorna se havia um ativo
        public bool InativarNIU(string banco)
        {
            Database db = new Database();
            db.CriarDatabase(banco);
            // Only the first active record is changed; any further active ones stay active.
            NIU niu = db.Conexao.Table<NIU>().FirstOrDefault(n => n.Ativo);
            if (niu == null)
                return false;
            niu.Ativo = false;
            db.Conexao.Update(niu);
            return true;
        }
    }
}
