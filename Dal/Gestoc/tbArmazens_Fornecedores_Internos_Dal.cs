/*
 * Reads tbArmazens_Fornecedores_Internos_Model rows from a caller-supplied SQL file, filtered by
 * warehouse and supplier.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbArmazens_Fornecedores_Internos_Dal
    {
        private readonly string con;

        public tbArmazens_Fornecedores_Internos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// A null warehouse or supplier filters nothing.
        /// </summary>
        public List<tbArmazens_Fornecedores_Internos_Model> DevolveRegistos(int? byArmazem, int? inFornecedor, string ficheiroSql)
        {
            // The nullable values go to Parametros unchanged, with no default put in their place,
            // unlike the empty-text default used for strings elsewhere.
            return BaseDados.DevolveLista<tbArmazens_Fornecedores_Internos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("byArmazem", byArmazem), ("inFornecedor", inFornecedor)));
        }
    }
}
