/*
 * Manages user records, encrypting the access password on the model before it is added or updated,
 * and passes reads, deletes and existence checks to the data-access object. The encryption
 * combines the model's password, ChaveDesbloqueio and Chave, and DesencriptaSenha exposes the
 * reverse step, which takes the same two keys.
 */
using Dal.Zensazo;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbWeb_Utilizadores_Logic
    {        
        private tbWeb_Utilizadores_Dal tbUtilizadoresDal;
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        
        string con = "";
        public tbWeb_Utilizadores_Logic()
        {
           con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbUtilizadoresDal = new tbWeb_Utilizadores_Dal(con );
        }

        public tbWeb_Utilizadores_Logic(string con)
        {
            this.con = con;
            tbUtilizadoresDal = new tbWeb_Utilizadores_Dal(con);
        }

        public List<tbWeb_Utilizadores_Model> DevolveRegistos(string Utilizador, int IdCliente, string NifRegisto, string Email, string Nome, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            string sql = pastaFicheirosSql + "tbWeb_Utilizadores.sql";

            return tbUtilizadoresDal.DevolveRegistos(Utilizador, IdCliente, NifRegisto, Email, Nome, pagina, numeroRegistos, out totalPaginas, sql);
        }
        
        public bool AtualizaRegisto(tbWeb_Utilizadores_Model modelo, out string saiMensagem)
        {
            
            // Overwrites SenhaAcesso on the caller's object, so the model must hold the plain
            // password when passed in; a model that has already been through this method would
            // have its stored value encrypted again.
            modelo.SenhaAcesso = Encripta_Logic.EncriptaSenha(modelo.SenhaAcesso, modelo.ChaveDesbloqueio, modelo.Chave);

            return tbUtilizadoresDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        public bool AdicionaRegisto(tbWeb_Utilizadores_Model modelo, out string saiMensagem)
        {
            // The same in-place replacement as in AtualizaRegisto; the model keeps the encrypted
            // value even if the insert then fails.
            modelo.SenhaAcesso= Encripta_Logic.EncriptaSenha(modelo.SenhaAcesso, modelo.ChaveDesbloqueio, modelo.Chave);
            
            return tbUtilizadoresDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(string utilizador, out string saiM)
        {
            return tbUtilizadoresDal.ApagaRegisto(utilizador, out saiM);
        }

        public bool ExisteUtilizador(string utilizador,out string saiMensagem)
        {
            // The result and message come straight from the data layer, and this class adds no
            // check of its own.
            return tbUtilizadoresDal.ExisteUtilizador(utilizador, out saiMensagem);
        }

        public string DesencriptaSenha(string password, string chaveDesbloqueio, string chaveAplicacao)
        {
            return Encripta_Logic.DesencriptaSenha(password, chaveDesbloqueio, chaveAplicacao);
        }
    }
}
