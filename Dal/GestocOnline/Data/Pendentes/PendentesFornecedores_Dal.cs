/*
 * Reads what is still owed to each supplier, running a SQL file's query on the connection given at
 * construction.
 */
using System.Collections.Generic;
using Dal.ZensazoOnline.Model.Pendentes;

namespace Dal.GestocOnline.Data.Pendentes.Classes
{
    /// <summary>
    /// What is still owed to each supplier.
    /// </summary>
    public class PendentesFornecedores_Dal
    {
        private readonly string con;

        public PendentesFornecedores_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// No parameters are passed, so the SQL file alone decides which rows come back.
        /// </summary>
        public List<PendentesFornecedores_Model> DevolveRegistos(string ficheiroSql)
        {
            return BaseDados.DevolveLista<PendentesFornecedores_Model>(con, BaseDados.LeSql(ficheiroSql));
        }
    }
}
