/*
 * Reads service items through an SQL file, filtered by Id, by group and by a list of references.
 */
using System.Collections.Generic;
using Model.RececaoAtiva;

namespace Dal.RececaoAtiva
{
    public class tbWeb_ServicoItem_Dal
    {
        private readonly string con;

        public tbWeb_ServicoItem_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0, IdGrupo 0 and an empty list of references filter nothing.
        /// </summary>
        public List<tbWeb_ServicoItem_Model> DevolveRegistos(int Id, List<string> Referencias, int IdGrupo, string ficheiroSql)
        {
            // All references travel as one comma-joined parameter: ["A","B"] becomes "A,B", and a
            // null list becomes "".
            return BaseDados.DevolveLista<tbWeb_ServicoItem_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("Id", Id), ("IdGrupo", IdGrupo), ("Referencias", string.Join(",", Referencias ?? new List<string>()))));
        }
    }
}
