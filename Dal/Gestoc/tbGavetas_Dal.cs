/*
 * Reads tbGavetas rows by code, description and branch through a SQL file; a null description is
 * sent as an empty text so the query can treat it as no filter.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbGavetas_Dal
    {
        private readonly string con;

        public tbGavetas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, an empty description and branch 0 filter nothing.
        /// </summary>
        public List<tbGavetas_Model> DevolveRegistos(int inCodigo, string teDescricao, int inFilial, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbGavetas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? ""), ("inFilial", inFilial)));
        }
    }
}
