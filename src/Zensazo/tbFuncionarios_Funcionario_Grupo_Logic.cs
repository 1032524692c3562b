/*
 * Looks up employee-group links by forwarding the employee, group, byFilial and inactive filters
 * to a DAL created with each instance. The path of tbFuncionarios_Funcionario_Grupo.sql is passed
 * along with them.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbFuncionarios_Funcionario_Grupo_Logic
    {
        /// <summary>
        /// A current HTTP request is needed when the object is created, or construction throws.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        Dal.Gestoc.tbFuncionarios_Funcionario_Grupo_Dal tbFuncionariosDal = new Dal.Gestoc.tbFuncionarios_Funcionario_Grupo_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbFuncionarios_Funcionario_Grupo_Model> DevolveRegistos(int idFuncionario, int idGrupo, int byFilial, bool? loInactivo)
        {
            string fich = pastaFicheirosSql + "tbFuncionarios_Funcionario_Grupo.sql";
            return tbFuncionariosDal.DevolveRegistos(idFuncionario, idGrupo, byFilial, loInactivo, fich);
        }

    }
}
