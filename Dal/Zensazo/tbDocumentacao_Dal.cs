/*
 * Reads documentation records by running the SQL text loaded from ficheiroSql, passing the code,
 * the key and the search mode to it as parameters.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbDocumentacao_Dal
    {
        private readonly string con;

        public tbDocumentacao_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// With pesquisaChave the records of key teChave, otherwise the record inCodigo (0: all).
        /// </summary>
        public List<tbDocumentacao_Model> DevolveRegistos(int inCodigo, string teChave, bool pesquisaChave, string ficheiroSql)
        {
            // A null teChave is sent as an empty string, so the query gets a text parameter even
            // when only inCodigo is searched.
            return BaseDados.DevolveLista<tbDocumentacao_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teChave", teChave ?? ""), ("pesquisaChave", pesquisaChave)));
        }
    }
}
