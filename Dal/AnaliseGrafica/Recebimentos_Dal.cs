using System.Collections.Generic;
using Model.AnaliseGrafica;

namespace Dal.AnaliseGrafica
{
    /// <summary>
    /// A client's receipts per month.
    /// </summary>
    public class Recebimentos_Dal
    {
        private readonly string con;

        public Recebimentos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// tiposDocumento lists the receipt document types, separated by ';' or ','.
        /// </summary>
        public List<Cliente_Recebimentos_Model> DevolveRegistos(int inEntidade, string tiposDocumento, string ficheiroSql)
        {
            return BaseDados.DevolveLista<Cliente_Recebimentos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inEntidade", inEntidade), ("tiposDocumento", (tiposDocumento ?? "").Replace(';', ','))));
        }
    }
}
