using SQLite;

namespace ClassLibraryAndroid.Dao.Models.Push
{
    //o registro de push do aparelho
    public class NIU
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public bool Ativo { get; set; }
    }
}
