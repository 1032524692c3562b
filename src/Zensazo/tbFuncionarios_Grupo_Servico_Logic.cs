/*
 * Returns group-service rows by forwarding the group, service and employee codes to a DAL bound at
 * creation to the Global_ConnectionGestoc value. Unlike its neighbours, it sends no SQL file path
 * and reads nothing from HttpContext.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbFuncionarios_Grupo_Servico_Logic
    {
        private readonly tbFuncionarios_Grupo_Servico_Dal tbFuncionariosGrupoServicoDal = new tbFuncionarios_Grupo_Servico_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbFuncionarios_Grupo_Servico_Model> DevolveRegistos(int inGrupo, int inServico, int inFuncionario)
        {
            return tbFuncionariosGrupoServicoDal.DevolveRegistos(inGrupo, inServico, inFuncionario);
        }

    }
}
