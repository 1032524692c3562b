/*
 * Reads the vehicle states list through a query in an SQL file, filtered by code and description,
 * with a null description sent as empty text.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Estados_Dal
    {
        private readonly string con;

        public tbViaturas_Estados_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and an empty description filter nothing.
        /// </summary>
        public List<tbViaturas_Estados_Model> DevolveRegistos(int inCodigo, string teDescricao, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbViaturas_Estados_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? "")));
        }
    }
}
