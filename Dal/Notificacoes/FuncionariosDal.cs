/*
 * Returns employees as (code, e-mail, group) tuples from one query. Only active employees with a
 * non-empty e-mail are included.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dal.Notificacoes
{
    public class FuncionariosDal
    {
        private readonly string con;

        public FuncionariosDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// (employee, e-mail, group) for each active employee with an e-mail, once per group (group 0 for none).
        /// </summary>
        public List<Tuple<int, string, int>> DevolveFuncionarios()
        {
            // The LEFT JOIN gives one row per group membership, so an employee in two groups
            // appears twice. An employee in no group gets group 0 through IFNULL. Rows come sorted
            // by employee, then group.
            return BaseDados.DevolveLista<Funcionario>(con,
                "SELECT f.byCodigo AS Id, f.teMail AS Email, IFNULL(g.inGrupo, 0) AS Grupo FROM tbFuncionarios f " +
                "LEFT JOIN tbFuncionarios_Funcionario_Grupo g ON g.inFuncionario = f.byCodigo " +
                "WHERE f.loInactivo = 0 AND IFNULL(f.teMail, '') <> '' ORDER BY f.byCodigo, g.inGrupo")
                .Select(f => Tuple.Create(f.Id, f.Email, f.Grupo)).ToList();
        }

        private class Funcionario
        {
            public int Id { get; set; }

            public string Email { get; set; }

            public int Grupo { get; set; }
        }
    }
}
