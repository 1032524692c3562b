using System.Collections.Generic;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    /// <summary>
    /// A client's rappels with what the client bought within each one.
    /// </summary>
    public class Rapel_Dal
    {
        private readonly string con;

        public Rapel_Dal(string con)
        {
            this.con = con;
        }

        public List<Rapel_Model> DevolveRegistos(int inEntidade, string ficheiroSql)
        {
            return BaseDados.DevolveLista<Rapel_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inEntidade", inEntidade)));
        }
    }
}
