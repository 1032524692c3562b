using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.GestocOnline.Data.Utilizadores.Classes
{
    /// <summary>
    /// The employees who are sellers, by part of the name (empty for all).
    /// </summary>
    public class Vendedores_Dal
    {
        private readonly string con;

        public Vendedores_Dal(string con)
        {
            this.con = con;
        }

        public List<Vendedores_Model> DevolveRegistos(string nome, string ficheiroSql)
        {
            return BaseDados.DevolveLista<Vendedores_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("nome", nome ?? "")));
        }
    }
}
