/*
 * Lists every company code in ascending order, reading the aliased Id column through the shared
 * Codigo row class.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dal.Notificacoes
{
    public class EmpresasDal
    {
        private readonly string con;

        public EmpresasDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The companies' codes.
        /// </summary>
        public List<int> DevolveEmpresas()
        {
            return BaseDados.DevolveLista<Codigo>(con, "SELECT byCodigo AS Id FROM tbEmpresas ORDER BY byCodigo").Select(c => c.Id).ToList();
        }
    }

    /// <summary>
    /// Single-column row used here and by GrupoFuncionariosDal; both queries alias their code as
    /// Id.
    /// </summary>
    internal class Codigo
    {
        public int Id { get; set; }
    }
}
