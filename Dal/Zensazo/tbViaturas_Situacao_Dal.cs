/*
 * Reads vehicle situations from tbViaturas_Situacao through a caller-chosen SQL file with optional
 * paging; the class has no write methods.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Situacao_Dal
    {
        private readonly string con;

        public tbViaturas_Situacao_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and an empty description filter nothing.
        /// </summary>
        public List<tbViaturas_Situacao_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            // The id argument travels as parameter inCodigo, and a null description becomes ''.
            return BaseDados.DevolveLista<tbViaturas_Situacao_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", id), ("teDescricao", descricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
