/*
 * Lists group-to-service pairs with each group's description, using a query written inline rather
 * than loaded from a file; each filter is skipped when its parameter is 0.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbFuncionarios_Grupo_Servico_Dal
    {
        private readonly string con;

        public tbFuncionarios_Grupo_Servico_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The services of the groups; group 0, service 0 and employee 0 filter nothing, an employee keeps his groups' services.
        /// </summary>
        public List<tbFuncionarios_Grupo_Servico_Model> DevolveRegistos(int inGrupo, int inServico, int inFuncionario)
        {
            // The inner JOIN drops any pairing whose group has no row in tbFuncionarios_Grupos.
            // The EXISTS test keeps a pair when the employee is linked to that group: an employee
            // in groups 2 and 5 gets the services of both groups.
            return BaseDados.DevolveLista<tbFuncionarios_Grupo_Servico_Model>(con,
                "SELECT gs.inGrupo, g.teDescricao AS teGrupo, gs.inServico FROM tbFuncionarios_Grupo_Servico gs " +
                "JOIN tbFuncionarios_Grupos g ON g.inCodigo = gs.inGrupo " +
                "WHERE (@inGrupo = 0 OR gs.inGrupo = @inGrupo) AND (@inServico = 0 OR gs.inServico = @inServico) " +
                "AND (@inFuncionario = 0 OR EXISTS (SELECT 1 FROM tbFuncionarios_Funcionario_Grupo fg WHERE fg.inGrupo = gs.inGrupo AND fg.inFuncionario = @inFuncionario)) " +
                "ORDER BY gs.inGrupo, gs.inServico",
                BaseDados.Parametros(("inGrupo", inGrupo), ("inServico", inServico), ("inFuncionario", inFuncionario)));
        }
    }
}
