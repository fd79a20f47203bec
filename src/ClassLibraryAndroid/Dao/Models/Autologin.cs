using SQLite;

namespace ClassLibraryAndroid.Dao.Models
{
    //o login guardado para entrar sozinho
    public class Autologin
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
    }
}
