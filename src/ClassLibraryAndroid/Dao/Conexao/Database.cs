using System.IO;
using ClassLibraryAndroid.Dao.Models;
using ClassLibraryAndroid.Dao.Models.Push;
using SQLite;

namespace ClassLibraryAndroid.Dao.Conexao
{
    public class Database
    {
        public SQLiteConnection Conexao { get; private set; }

        //abre o banco na pasta pessoal do app, criando o arquivo e as tabelas quando nao existem
        public void CriarDatabase(string nome)
        {
            string pasta = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.Create);
            Conexao = new SQLiteConnection(Path.Combine(pasta, nome + ".db3"));
            Conexao.CreateTable<Autologin>();
            Conexao.CreateTable<NIU>();
        }

        //apaga todos os autologin
        public void DeletarTodos()
        {
            Conexao.DeleteAll<Autologin>();
        }
    }
}
