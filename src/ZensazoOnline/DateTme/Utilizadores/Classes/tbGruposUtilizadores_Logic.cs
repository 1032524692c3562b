/*
 * Handles user groups between callers and the data layer: every call goes through one data-access
 * object, whose connection string comes from the configuration entry
 * "Global_ConnectionZensazoOnline". Records are converted with ToLogicObject on the way out and
 * ToDalObject on the way in. Create and update validate the model first and stop with the joined
 * error text if it fails. Update and delete first check that the group exists.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.ZensazoOnline.Data.Utilizadores.Classes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.ValdaZo.Utilizadores.Interfaces;
using Logic.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.Translate.Utilizadores;

namespace Logic.ZensazoOnline.DateTme.Utilizadores.Classes
{
    public class tbGruposUtilizadores_Logic : ItbGruposUtilizadores_Logic
    {
        /// <summary>
        /// Built once per instance as a field initializer, so each new instance reads the
        /// configuration again.
        /// </summary>
        private readonly tbGruposUtilizadores_Dal tbGruposUtilizadores_Dal =
            new tbGruposUtilizadores_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazoOnline")
                .Valor);

        public List<GruposUtilizadores_Model> DevolveRegistos(int id, int idTipoEntidade)
        {
            return tbGruposUtilizadores_Dal.DevolveRegistos(id, idTipoEntidade).ToLogicObject();
        }

        public bool NovoGrupoUtilizador(GruposUtilizadores_Model grupoUtilizador, out string saiMensagem)
        {
            //validação de erros
            var erros = new Auxiliar_Logic().ValidaErros("grupoUtilizador", grupoUtilizador);
            // A null result from validation is treated as no errors. When errors are found, the
            // database is never reached and all of them are returned in one message.
            if (erros != null && erros.Any())
            {
                saiMensagem = erros.DevolveStringErros();
                return false;
            }

            // execução com base de dados
            return tbGruposUtilizadores_Dal.NovoGrupoUtilizador(grupoUtilizador.ToDalObject(), out saiMensagem);
        }

        public bool AlteraGrupoUtilizador(GruposUtilizadores_Model grupoUtilizador, out string saiMensagem)
        {
            //validação de erros
            var erros = new Auxiliar_Logic().ValidaErros("grupoUtilizador", grupoUtilizador);
            if (erros != null && erros.Any())
            {
                saiMensagem = erros.DevolveStringErros();
                return false;
            }

            // The existence check writes into saiMensagem, so it can carry a message from the data
            // layer to the caller.
            if (!ExisteGrupoUtilizador(grupoUtilizador.Id, out saiMensagem))
            {
                // The check can return false without a message, so shared error message 4 fills
                // the gap.
                if (string.IsNullOrEmpty(saiMensagem))
                    saiMensagem = Extensions.DevolveMensagemErro(4);
                return false;
            }

            // execução com base de dados
            return tbGruposUtilizadores_Dal.AlteraGrupoUtilizador(grupoUtilizador.ToDalObject(), out saiMensagem);
        }

        public bool ApagaGrupoUtilizador(int id, out string saiMensagem)
        {
            // Delete uses the same existence check and message fallback as update.
            if (!ExisteGrupoUtilizador(id, out saiMensagem))
            {
                if (string.IsNullOrEmpty(saiMensagem))
                    saiMensagem = Extensions.DevolveMensagemErro(4);
                return false;
            }

            // execução com base de dados
            return tbGruposUtilizadores_Dal.ApagaGrupoUtilizador(id, out saiMensagem);
        }

        public bool ExisteGrupoUtilizador(int id, out string saiMensagem)
        {
            return tbGruposUtilizadores_Dal.ExisteGrupoUtilizador(id, out saiMensagem);
        }
    }
}
