/*
 * Manages portal user accounts on top of UtilizadoresDal: registration, profile updates, login
 * checks, password change and reset, lookups and deletion. Passwords are stored as produced by
 * Encripta_Logic.EncriptaSenha from the two fixed class fields. Login and password change read
 * them back with DesencriptaSenha and compare the result with the typed text. Each method opens
 * its own data-access object. Most check that the account exists before loading it with
 * DevolveUtilizador, and they report failure through a false return and a text in saiMensagem.
 */
using System;
using Dal.PortalOficinasV2;
using Model.PortalOficinasV2;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Logic.PortalOficinasV2
{
    public class UtilizadoresLogic
    {
        /// <summary>
        /// Fixed values written onto every newly registered, reset or password-changed account and
        /// passed to Encripta_Logic along with the password. Login decrypts with the values saved
        /// on the account, not with these fields.
        /// </summary>
        string _chaveDesbloqueio = "<UNLOCK_KEY_PLACEHOLDER>";
        string _chave = "<KEY_PLACEHOLDER>";





        public int DevolveIdCliente(string user)
        {
            UtilizadoresDal dal = new UtilizadoresDal();

            return dal.DevolveIdCliente(user);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: email format of Utilizador, then an
        /// existing account, then an existing NIF. For example, a well-formed address already in
        /// use returns false with "Conta já registada!", and the NIF is never looked up.
        /// </summary>
        public bool AdicionaRegisto(UtilizadoresModel model, out string saiMensagem)
        {
            UtilizadoresDal dal = new UtilizadoresDal();

            EmailAddressAttribute emailVal = new EmailAddressAttribute();

            var val = emailVal.IsValid(model.Utilizador) ;

            if(!val)
            {
                saiMensagem = "Formato email inválido!";
                return false;
            }
            

            bool encontra = dal.ExisteRegisto(model.Utilizador);

            if(encontra)
            {
                saiMensagem = "Conta já registada!";
                return false;
            }

            encontra = dal.ExisteRegistoNif(model.NifRegisto);

            if (encontra)
            {
                saiMensagem = "Nif já registado!";
                return false;
            }


            // The keys are set on the model before encryption because EncriptaSenha reads them
            // from it. They are also saved with the row, which is where ValidaLogin later reads
            // them for decryption.
            model.ChaveDesbloqueio = _chaveDesbloqueio;
            model.Chave = _chave;

            //Encriptação
            string senha = Encripta_Logic.EncriptaSenha(model.SenhaAcesso, model.ChaveDesbloqueio,model.Chave);
            model.SenhaAcesso = senha;

            saiMensagem = string.Empty;
            return dal.AdicionaRegisto(model,  ref saiMensagem);
        }

        public bool AlteraRegisto(UtilizadoresModel model, out string saiMensagem)
        {
            UtilizadoresDal dal = new UtilizadoresDal();

            bool encontra = dal.ExisteRegisto(model.Utilizador);

            if (!encontra)
            {
                saiMensagem = "Conta não existe!";
                return false;
            }

            // Loads the stored record and copies only the profile fields onto it. Password, keys,
            // Ativo and ContaConfirmada therefore keep their stored values.
            UtilizadoresModel  modelo = dal.DevolveUtilizador(model.Utilizador);
            modelo.Nome = model.Nome;
            modelo.Morada = model.Morada;
            modelo.CodigoPostal = model.CodigoPostal;
            modelo.Localidade = model.Localidade;
            modelo.Telemovel = model.Telemovel;
            modelo.NifRegisto = model.NifRegisto;
            modelo.Genero = model.Genero;
            modelo.Validado = model.Validado;
         

            saiMensagem = string.Empty;
            return dal.AlteraRegisto(modelo, ref saiMensagem);
        }

        public bool ValidaLogin(string user , string pass , out string saiMensagem)
        {
            UtilizadoresDal dal = new UtilizadoresDal();

            bool encontra = dal.ExisteRegisto(user);

            if (!encontra)
            {
                saiMensagem = "Conta não existe!";
                return false;
            }

            // Inactive accounts are refused before unconfirmed ones, and the password is compared
            // only after both checks pass.
            UtilizadoresModel model = dal.DevolveUtilizador(user);

            if(!model.Ativo)
            {
                saiMensagem = "Conta desativada!";
                return false;
            }
            
            if(!model.ContaConfirmada)
            {
                saiMensagem = "Aguarda validação!";
                return false;
            }

            // The comparison is an exact, case-sensitive string match against the decrypted stored
            // password.
            string senhaDescriptada = Encripta_Logic.DesencriptaSenha(model.SenhaAcesso, model.ChaveDesbloqueio, model.Chave);

            if (pass != senhaDescriptada)
            {
                saiMensagem = "Login Incorreto!";
                return false;
            }

            saiMensagem = "";
            return true;

        }

        public bool NovaPassword(string user , string pass, string oldPass, out string saiMensagem)
        {
            UtilizadoresDal dal = new UtilizadoresDal();

            bool encontra = dal.ExisteRegisto(user);

            if (!encontra)
            {
                saiMensagem = "Conta não existe!";
                return false;
            }

            UtilizadoresModel model = dal.DevolveUtilizador(user);

            // The old password is verified with the keys stored on the account. The new one is
            // then encrypted with the class fields, which also replace the stored keys.
            string senhaDescriptada = Encripta_Logic.DesencriptaSenha(model.SenhaAcesso, model.ChaveDesbloqueio, model.Chave);

            if (oldPass != senhaDescriptada)
            {
                saiMensagem = "Senha antiga não corresponde!";
                return false;
            }

            model.SenhaAcesso = pass;
            model.ChaveDesbloqueio = _chaveDesbloqueio;
            model.Chave = _chave;

            //Encriptação
            string senha = Encripta_Logic.EncriptaSenha(model.SenhaAcesso, model.ChaveDesbloqueio, model.Chave);
            model.SenhaAcesso = senha;

            saiMensagem = string.Empty;
            return dal.AlteraRegisto(model, ref saiMensagem);
        }

        public bool RecuperarPassword(string user,out string saiMensagem)
        {
            UtilizadoresDal dal = new UtilizadoresDal();

            bool encontra = dal.ExisteRegisto(user);

            if (!encontra)
            {
                saiMensagem = "Conta não existe!";
                return false;
            }

            UtilizadoresModel model = dal.DevolveUtilizador(user);

            // The new password is the first 8 characters of a fresh GUID string, which is the
            // GUID's first group of 8 hexadecimal digits. Only its encrypted form is kept on the
            // model that gets saved.
            model.SenhaAcesso = Guid.NewGuid().ToString().Substring(0,8);
            model.ChaveDesbloqueio = _chaveDesbloqueio;
            model.Chave = _chave;

            //Encriptação
            string senha = Encripta_Logic.EncriptaSenha(model.SenhaAcesso, model.ChaveDesbloqueio, model.Chave);
            model.SenhaAcesso = senha;

            saiMensagem = string.Empty;
            return dal.AlteraRegisto(model, ref saiMensagem);
        }

        public UtilizadoresModel DevolveUtilizador(string utilizador)
        {
            UtilizadoresDal dal = new UtilizadoresDal();

            return dal.DevolveUtilizador(utilizador);
        }

        public List<UtilizadoresModel> DevolveUtilizadores(string search, bool? naoConfirmados)
        {
            UtilizadoresDal dal = new UtilizadoresDal();

            return dal.DevolveUtilizadores(search, naoConfirmados);
        }

        public bool ApagaRegisto(UtilizadoresModel model, out string saiMensagem)
        {
            UtilizadoresDal dal = new UtilizadoresDal();

            return dal.ApagaRegisto(model, out saiMensagem);
        }

        /// <summary>
        /// Decrypts with the class fields, so the result is meaningful only for passwords encrypted
        /// with those same values.
        /// </summary>
        public string DesencriptaSenha(string password)
        {
            string chaveDesbloqueio = _chaveDesbloqueio;
            string chave = _chave;
            return Encripta_Logic.DesencriptaSenha(password, chaveDesbloqueio, chave);
        }

            
}
}
