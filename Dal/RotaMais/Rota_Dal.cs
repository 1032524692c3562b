/*
 * Reads routes through an SQL file; the incodigo argument is sent as the byCodigo parameter and
 * filial as byFilial.
 */
using System.Collections.Generic;
using Model.RotaMais;

namespace Dal.RotaMais
{
    public class Rota_Dal
    {
        private readonly string con;

        public Rota_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and branch 0 filter nothing.
        /// </summary>
        public List<Rota_Model> DevolveRegistos(int incodigo, int filial, string ficheiroSql)
        {
            return BaseDados.DevolveLista<Rota_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("byCodigo", incodigo), ("byFilial", filial)));
        }
    }
}
