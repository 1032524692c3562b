/*
 * Reads vehicles through an SQL file, filtered by branch, plate and internal flag.
 */
using System.Collections.Generic;
using Model.RotaMais;

namespace Dal.RotaMais
{
    public class Viatura_Dal
    {
        private readonly string con;

        public Viatura_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Branch 0, an empty plate and a null loInterna filter nothing.
        /// </summary>
        public List<Viatura_Model> DevolveRegistos(short byFilial, string matricula, bool? loInterna, string ficheiroSql)
        {
            // A null plate is sent as an empty string, while loInterna is passed as it is, null
            // included.
            return BaseDados.DevolveLista<Viatura_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("byFilial", byFilial), ("teMatricula", matricula ?? ""), ("loInterna", loInterna)));
        }
    }
}
