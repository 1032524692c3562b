using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbTemposHorasTrabalhadas_Dal
    {
        private readonly string con;

        public tbTemposHorasTrabalhadas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The hours of the closed times of each document number, per worker; the numbers go to the query as one
        /// comma-separated @numeroDocumentos.
        /// </summary>
        public List<tbTemposHorasTrabalhadas_Model> DevolveRegistos(List<int> numeroDocumentos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbTemposHorasTrabalhadas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("numeroDocumentos", string.Join(",", numeroDocumentos ?? new List<int>()))));
        }
    }
}
