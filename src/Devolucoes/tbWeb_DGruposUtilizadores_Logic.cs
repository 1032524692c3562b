/*
 * Manages user groups and adds checks in front of the data layer. Create and update first run
 * ValidaErros on the model; if any errors come back, they return false with the errors joined into
 * saiMensagem and never reach the DAL. Update and delete also confirm the group exists, and they
 * fall back to message 4 when the existence check gives no text. Listing and the existence check
 * go straight to the DAL.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dal.Devolucoes;
using Logic;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model;
using Model.Devolucoes;

namespace Logic.Devolucoes
{
    public class tbWeb_DGruposUtilizadores_Logic
    {
        /// <summary>
        /// Each instance gets its DAL from the Valor of the Global_ConnectionGestoc record.
        /// </summary>
        private readonly tbWeb_DGruposUtilizadores_Dal tbWebDGruposUtilizadoresDal = new tbWeb_DGruposUtilizadores_Dal(
            new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbWeb_DGruposUtilizadores_Model> DevolveRegistos(int id)
        {
            return tbWebDGruposUtilizadoresDal.DevolveRegistos(id);
        }

        public bool NovoGrupoUtilizador(tbWeb_DGruposUtilizadores_Model grupoUtilizador, out string saiMensagem)
        {
            // Validar parâmetros e devolver lista de erros
            List<Erros_Model> erros = new Auxiliar_Logic().ValidaErros("grupoUtilizador", grupoUtilizador);
            // A null error list counts as valid, the same as an empty one.
            if (erros != null && erros.Any())
            {
                saiMensagem = erros.DevolveStringErros();
                return false;
            }

            //Chamar método novo da DAL
            return tbWebDGruposUtilizadoresDal.NovoGrupoUtilizador(grupoUtilizador, out saiMensagem);
        }

        public bool AlteraGrupoUtilizador(tbWeb_DGruposUtilizadores_Model grupoUtilizador, out string saiMensagem)
        {
            // Validar parâmetros e devolver lista de erros
            List<Erros_Model> erros = new Auxiliar_Logic().ValidaErros("grupoUtilizador", grupoUtilizador);
            if (erros != null && erros.Any())
            {
                saiMensagem = erros.DevolveStringErros();
                return false;
            }

            // Verifica se Grupo utilizador existe
            if (!ExisteGrupoUtilizador(grupoUtilizador.Id, out saiMensagem))
            {
                // Keeps any message from the existence check; only a null or empty one is replaced
                // by error 4.
                if (string.IsNullOrEmpty(saiMensagem))
                    saiMensagem = 4.DevolveMensagemErro();
                return false;
            }

            // Chamar método alterar da DAL
            return tbWebDGruposUtilizadoresDal.AlteraGrupoUtilizador(grupoUtilizador, out saiMensagem);
        }

        public bool ApagaGrupoUtilizador(int id, out string saiMensagem)
        {
            // Verifica se Grupo utilizador existe
            if (!ExisteGrupoUtilizador(id, out saiMensagem))
            {
                if (string.IsNullOrEmpty(saiMensagem))
                    saiMensagem = 4.DevolveMensagemErro();
                return false;
            }

            //Chamar método apagar da DAL
            return tbWebDGruposUtilizadoresDal.ApagaGrupoUtilizador(id, out saiMensagem);
        }

        public bool ExisteGrupoUtilizador(int id, out string saiMensagem)
        {
            // The DAL both answers the existence question and may fill saiMensagem, which the
            // callers above reuse.
            return tbWebDGruposUtilizadoresDal.ExisteGrupoUtilizador(id, out saiMensagem);
        }
    }
}
