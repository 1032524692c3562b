using System.Collections.Generic;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    /// <summary>
    /// The families most sold this year to a client, by a seller or by an operator (the .sql file chooses).
    /// </summary>
    public class Familias_Dal
    {
        private readonly string con;

        public Familias_Dal(string con)
        {
            this.con = con;
        }

        public List<FamiliasTop10_Model> TopFamilias(string ficheiroSql, int inEntidade)
        {
            return BaseDados.DevolveLista<FamiliasTop10_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inEntidade", inEntidade)));
        }

        public List<FamiliasTop10_Model> Vendedor_TopFamilias(string ficheiroSql, int byVendedor)
        {
            return BaseDados.DevolveLista<FamiliasTop10_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("byVendedor", byVendedor)));
        }

        public List<FamiliasTop10_Model> Operador_TopFamilias(string ficheiroSql, int byOperador)
        {
            return BaseDados.DevolveLista<FamiliasTop10_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("byOperador", byOperador)));
        }
    }
}
