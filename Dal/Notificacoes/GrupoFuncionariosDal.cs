/*
 * Returns every employee group code in ascending order, reading the query's aliased Id column
 * through the Codigo row class declared with EmpresasDal.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dal.Notificacoes
{
    public class GrupoFuncionariosDal
    {
        private readonly string con;

        public GrupoFuncionariosDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The employee groups' codes.
        /// </summary>
        public List<int> DevolveGruposFuncionarios()
        {
            return BaseDados.DevolveLista<Codigo>(con, "SELECT inCodigo AS Id FROM tbFuncionarios_Grupos ORDER BY inCodigo").Select(c => c.Id).ToList();
        }
    }
}
