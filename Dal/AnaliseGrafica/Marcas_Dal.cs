using System.Collections.Generic;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    /// <summary>
    /// The brands most sold this year to a client, by a seller or by an operator (the .sql file chooses).
    /// </summary>
    public class Marcas_Dal
    {
        private readonly string con;

        public Marcas_Dal(string con)
        {
            this.con = con;
        }

        public List<MarcasTop10_Model> TopMarcas(int inEntidade, string ficheiroSql)
        {
            return BaseDados.DevolveLista<MarcasTop10_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inEntidade", inEntidade)));
        }

        public List<MarcasTop10_Model> Vendedor_TopMarcas(int byVendedor, string ficheiroSql)
        {
            return BaseDados.DevolveLista<MarcasTop10_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("byVendedor", byVendedor)));
        }

        public List<MarcasTop10_Model> Operador_TopMarcas(int byOperador, string ficheiroSql)
        {
            return BaseDados.DevolveLista<MarcasTop10_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("byOperador", byOperador)));
        }
    }
}
