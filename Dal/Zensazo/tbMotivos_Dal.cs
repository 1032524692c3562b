/*
 * Lists reasons from a caller-named SQL file, sending inCodigo and teDescricao with a null
 * description turned into an empty string so it matches the no-filter value. The class only reads.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbMotivos_Dal
    {
        private readonly string con;

        public tbMotivos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// inCodigo 0 and an empty description filter nothing.
        /// </summary>
        public List<tbMotivos_Model> DevolveRegistos(int inCodigo, string teDescricao, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbMotivos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? "")));
        }
    }
}
