/*
 * Manages web user records by passing storage work to the data-access class and handling password
 * encryption around it. Each instance reads the connection setting once and builds its data-access
 * object from it. New and changed users get their password encrypted before being stored. Login
 * validation reads the user by name, decrypts the stored password with the supplied keys and
 * compares it with the given one, then also rejects inactive users.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dal.Devolucoes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Devolucoes;

namespace Logic.Devolucoes
{
    public class tbWeb_DUtilizadores_Logic
    {
        /// <summary>
        /// Runs when the class is created, so every instance reads the Valor of the
        /// Global_ConnectionGestoc configuration record once and keeps it for all calls.
        /// </summary>
        private readonly tbWeb_DUtilizadores_Dal tbWebDUtilizadoresDal = new tbWeb_DUtilizadores_Dal(
            new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbWeb_DUtilizadores_Model> DevolveRegistos(int id, string utilizador, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            List<tbWeb_DUtilizadores_Model> ret = tbWebDUtilizadoresDal.DevolveRegistos(id, utilizador, pagina, numeroRegistos, out totalRegistos);
            // Copies each record into a new instance field by field; properties not listed here,
            // such as ChaveDesbloqueio and ConfiguracaoChave, keep their defaults in the returned
            // objects.
            List<tbWeb_DUtilizadores_Model> ret2 = ret.Select(x => new tbWeb_DUtilizadores_Model
            {
                Id=x.Id,
                IdCliente=x.IdCliente,
                IdGrupoUtilizador=x.IdGrupoUtilizador,
                Utilizador=x.Utilizador,
                Cliente=x.Cliente,
                GrupoUtilizador=x.GrupoUtilizador,
                Ativo=x.Ativo,
                DataCriacao=x.DataCriacao,
                UtilizadorCriacao=x.UtilizadorCriacao,
                SenhaAcesso=x.SenhaAcesso,
                DataAlteracao=x.DataAlteracao,
                UtilizadorAlteracao=x.UtilizadorAlteracao,
                Filial = x.Filial
            }).ToList();

            return ret2;
        }

        public bool NovoUtilizador(tbWeb_DUtilizadores_Model utilizador, out string saiMensagem)
        {
            // Overwrites SenhaAcesso on the caller's own object, so after the call it holds the
            // encrypted value; passing the same object in again would encrypt it a second time.
            utilizador.SenhaAcesso = Encripta_Logic.EncriptaSenha(utilizador.SenhaAcesso, utilizador.ChaveDesbloqueio, utilizador.ConfiguracaoChave);
            return tbWebDUtilizadoresDal.NovoUtilizador(utilizador, out saiMensagem);
        }

        public bool AlteraUtilizador(tbWeb_DUtilizadores_Model utilizador, out string saiMensagem)
        {
            // Same in-place encryption as NovoUtilizador, so SenhaAcesso must hold the plain
            // password when this is called.
            utilizador.SenhaAcesso = Encripta_Logic.EncriptaSenha(utilizador.SenhaAcesso, utilizador.ChaveDesbloqueio, utilizador.ConfiguracaoChave);
            return tbWebDUtilizadoresDal.AlteraUtilizador(utilizador, out saiMensagem);
        }

        public bool AlteraFilialUtilizador(tbWeb_DUtilizadores_Model utilizador, out string saiMensagem)
        {
            // Nothing is encrypted on this path, so SenhaAcesso is passed to the data layer
            // exactly as given.
            return tbWebDUtilizadoresDal.AlteraFilialUtilizador(utilizador, out saiMensagem);
        }

        public bool ApagaUtilizador(int id, out string saiMensagem)
        {
            return tbWebDUtilizadoresDal.ApagaUtilizador(id, out saiMensagem);
        }

        public bool ExisteUtilizador(string utilizador, out string saiMensagem)
        {
            return tbWebDUtilizadoresDal.ExisteUtilizador(utilizador, out saiMensagem);
        }

        public bool ValidaLogin(string utilizador, string password, string chaveDesbloqueio, string chaveAplicacao, out tbWeb_DUtilizadores_Model utilizadorModel)
        {
            bool retorno = false;
            utilizadorModel = new tbWeb_DUtilizadores_Model();

            // Preenche parâmetro 'utilizador'
            utilizadorModel.Utilizador = utilizador;

            // Execução do método DevolveRegistos para obter utilizador a verificar
            List<tbWeb_DUtilizadores_Model> listaUtilizadores = DevolveRegistos(0, utilizador, null, null, out _).ToList();
            if (!(listaUtilizadores.Count() > 0))
            {
                //  Não existe utilizador
                return false;
            }

            // Only the first match is used. The output model stays filled even when the password
            // or active check later fails, so callers must rely on the return value.
            utilizadorModel = listaUtilizadores.First();

            // Obter senha do utilizador
            string utilizadorPwd = Encripta_Logic.DesencriptaSenha(utilizadorModel.SenhaAcesso, chaveDesbloqueio, chaveAplicacao);

            // Validação da senha
            if (password == utilizadorPwd)
            {
                // A matching password is not enough on its own: the active check below can still
                // make the result false.
                retorno = true;
            }

            // Verificar se utilizador está ativo
            if (!utilizadorModel.Ativo)
            {
                //  Utilizador desativado. Necessário alterar estado
                return false;
            }

            // Retorno do método
            return retorno;
        }

        /// <summary>
        /// Uses the same decryption as ValidaLogin, so the two keys must match the ones the
        /// password was encrypted with.
        /// </summary>
        public string DesencriptaSenha(string password, string chaveDesbloqueio, string chaveAplicacao)
        {
            return Encripta_Logic.DesencriptaSenha(password, chaveDesbloqueio, chaveAplicacao);
        }
    }
}
