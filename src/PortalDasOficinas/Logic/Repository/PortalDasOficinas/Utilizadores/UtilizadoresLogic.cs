/*
 * User account logic that sits over TbUtilizadoresDal. Reads turn DAL records into
 * UtilizadoresModel through ToLogic and decrypt the stored password with that record's
 * ChaveDesbloqueio and Chave. Writes encrypt the password before ToDal hands the record back to
 * the DAL. AdicionaRegisto also puts the new user in the single default group from
 * GruposUtilizadoresLogic and refuses a username or email already in use. LoginCorrecto reuses
 * DevolveRegistoPeloId and compares the decrypted password. Most other methods pass the DAL's out
 * message and id straight through.
 */
using Logic;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Utilizadores;
using PortalDasOficinas.Logic.Repository.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Logic.Translates.PortalDasOficinas.Utilizadores;

using System.Collections.Generic;
using System.Linq;

namespace PortalDasOficinas.Logic.Repository.PortalDasOficinas.Utilizadores
{
    public class UtilizadoresLogic : IUtilizadoresLogic
    {
        private readonly ITbUtilizadoresDal _utilizadoresDal;
        /// <summary>
        /// This initializer runs before either constructor body, so group lookups always use the
        /// configured PortalOficinas_ConnectionPortalOficinas connection, even when a connection
        /// string is passed in.
        /// </summary>
        private readonly IGruposUtilizadoresLogic _gruposUtilizadoresLogic = new GruposUtilizadoresLogic(new Configuracoes_Logic().DevolveRegistoUnico("PortalOficinas_ConnectionPortalOficinas").Valor);

        public UtilizadoresLogic()
        {
            _utilizadoresDal = new TbUtilizadoresDal(new Configuracoes_Logic().DevolveRegistoUnico("PortalOficinas_ConnectionPortalOficinas").Valor);
        }
        public UtilizadoresLogic(string connectionString)
        {
            _utilizadoresDal = new TbUtilizadoresDal(connectionString);
        }

        public List<UtilizadoresModel> DevolveTodos()
        {
            return _utilizadoresDal.DevolveTodos().ToLogic();
        }

        public UtilizadoresModel DevolveRegistoPeloId(string utilizador)
        {
            // The guard below skips decryption both for a null result and for a model whose
            // Utilizador is empty, and such a model is returned as it is.
            UtilizadoresModel model = _utilizadoresDal.DevolveRegistoPeloId(utilizador).ToLogic();         

            if (model != null && !string.IsNullOrEmpty(model.Utilizador))
            {
                var senhaDesencriptada = Encripta_Logic.DesencriptaSenha(model.SenhaAcesso, model.ChaveDesbloqueio, model.Chave);
                model.SenhaAcesso = senhaDesencriptada;
            }

            return model;
        }

        public UtilizadoresModel DevolveRegistoPeloNif(string nif)
        {
            // Same lookup-then-decrypt pattern as DevolveRegistoPeloId, keyed by NIF instead.
            UtilizadoresModel model = _utilizadoresDal.DevolveRegistoPeloNif(nif).ToLogic();
        
            if (model != null && !string.IsNullOrEmpty(model.Utilizador))
            {
                var senhaDesencriptada = Encripta_Logic.DesencriptaSenha(model.SenhaAcesso, model.ChaveDesbloqueio, model.Chave);
                model.SenhaAcesso = senhaDesencriptada;
            }

            return model;
        }
        
        public bool AdicionaRegisto(UtilizadoresModel modelo, out string saiMensagem, out int saiId)
        {
            // Where is deferred, so Count() and Single() below each enumerate the filtered list
            // again.
            var grupoUtilizadorPorDefeito = _gruposUtilizadoresLogic.DevolveTodos().Where(x => x.Defeito);

            // Exactly one default group is required: with zero or with two defaults, the method
            // stops here with saiId 15 and nothing is written.
            if(grupoUtilizadorPorDefeito.Count() != 1)
            {
                saiMensagem = "Não existe grupo por defeito ou existe mais que um grupo por defeito.";
                saiId = 15;
                return false;
            }

            // The group is set before the duplicate checks, so the caller's modelo keeps this
            // IdGrupoUtilizador even when the insert is refused.
            modelo.IdGrupoUtilizador = grupoUtilizadorPorDefeito.Single().Id;

            // Username is checked before email, and both return saiId 14, so only saiMensagem
            // tells the caller which field clashed.
            if (VerificaSeExiste(modelo.Utilizador))
            {
                saiMensagem = " Utilizador ";
                saiId = 14;
                return false;
            }        

            if (VerificaSeExistePeloEmail(modelo.Email))
            {
                saiMensagem = " Email ";
                saiId = 14;
                return false;
            }
            
            // This overwrites the caller's modelo, so after the call SenhaAcesso holds the
            // encrypted value, not the password that was passed in.
            var senhaEncriptada = Encripta_Logic.EncriptaSenha(modelo.SenhaAcesso, modelo.ChaveDesbloqueio, modelo.Chave);
            modelo.SenhaAcesso = senhaEncriptada;

            return _utilizadoresDal.AdicionaRegisto(modelo.ToDal(), out saiMensagem, out saiId); ;
        }

        public bool AlteraRegisto(UtilizadoresModel modelo, out string saiMensagem, out int saiId)
        {
            // SenhaAcesso must arrive as plaintext, as in a model read through
            // DevolveRegistoPeloId, because it is encrypted again here unconditionally.
            var senhaEncriptada = Encripta_Logic.EncriptaSenha(modelo.SenhaAcesso, modelo.ChaveDesbloqueio, modelo.Chave);
            modelo.SenhaAcesso = senhaEncriptada;

            return _utilizadoresDal.AlteraRegisto(modelo.ToDal(), out saiMensagem, out saiId);
        }

        public bool ConfirmarConta(string utilizador, out string saiMensagem, out int saiId)
        {
            return _utilizadoresDal.ConfirmarConta(utilizador, out saiMensagem, out saiId);
        }

        public bool AlteraDataUltimoAcesso(string utilizador, out string saiMensagem, out int saiId)
        {
            return _utilizadoresDal.AlteraDataUltimoAcesso(utilizador, out saiMensagem, out saiId);
        }


        public bool AlteraPassword(string utilizador, string password, out string saiMensagem, out int saiId)
        {
            saiMensagem = "";
            saiId = 0;

            // The raw DAL record is enough here, since only its keys are needed to encrypt the new
            // password. When the user is missing, the method returns false with an empty message
            // and saiId 0.
            var utilizadorEncontrado = _utilizadoresDal.DevolveRegistoPeloId(utilizador);

            if (utilizadorEncontrado == null)
                return false;

            var senhaEncriptada = Encripta_Logic.EncriptaSenha(password, utilizadorEncontrado.ChaveDesbloqueio, utilizadorEncontrado.Chave);

            return _utilizadoresDal.AlteraPassword(utilizador, senhaEncriptada, out saiMensagem, out saiId);
        }

        public bool ApagaRegisto(string utilizador, out string saiMensagem, out int saiId)
        {
            return _utilizadoresDal.ApagaRegisto(utilizador, out saiMensagem, out saiId);
        }

        public bool VerificaSeExiste(string utilizador)
        {
            return _utilizadoresDal.VerificaSeExiste(utilizador);
        }

        public bool VerificaSeExistePeloEmail(string email)
        {
            return _utilizadoresDal.VerificaSeExistePeloEmail(email);
        }
        public bool VerificaSeExistePeloNifRegisto(string nif)
        {
            return _utilizadoresDal.VerificaSeExistePeloNifRegisto(nif);
        }

        /// <summary>
        /// Confirmation is checked before the password. An unconfirmed account gives saiId 22
        /// whether or not the password matches, while an unknown user or a wrong password both give
        /// 0.
        /// </summary>
        public bool LoginCorrecto(string utilizador, string senhaAcesso, out int saiId)
        {
            saiId = 0;

            var dados = DevolveRegistoPeloId(utilizador);

            if (dados == null)
                return false;

            if (!dados.ContaConfirmada)
            {
                saiId = 22;
                return false;
            }

            // string.Equals is ordinal and case-sensitive, so "Abc" and "abc" do not match.
            if (!dados.SenhaAcesso.Equals(senhaAcesso))
                return false;

            return true;
        }

        public bool RecuperaPassword(string utilizador, out int saiId)
        {
            saiId = 0;
            return true;

        }
    }
}
