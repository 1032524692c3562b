/*
 * Lists, adds, changes and deletes tbViaturas_Propostas_SMS records through one
 * tbViaturas_Propostas_SMS_Dal chosen at construction. It is built either from the
 * "Global_ConnectionZensazo" configuration record or from a connection string the caller passes
 * in.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbViaturas_Propostas_SMS_Logic
    {
        private tbViaturas_Propostas_SMS_Dal tbViaturasPropostasSMSDal;
        /// <summary>
        /// Read from HttpContext.Current during construction under either constructor, so an
        /// instance needs an active HTTP request.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbViaturas_Propostas_SMS_Logic()
        {
            tbViaturasPropostasSMSDal = new tbViaturas_Propostas_SMS_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbViaturas_Propostas_SMS_Logic(string con)
        {
            tbViaturasPropostasSMSDal = new tbViaturas_Propostas_SMS_Dal(con);
        }

        /// <summary>
        /// pagina and numeroRegistos are nullable and go to the DAL unchanged, together with the
        /// id, inMotivo and the path of tbViaturas_Propostas_SMS.sql.
        /// </summary>
        public List<tbViaturas_Propostas_SMS_Model> DevolveRegistos(int id, int inMotivo, int? pagina, int? numeroRegistos)
        {
            var caminhoFicheiro = pastaFicheirosSql + "tbViaturas_Propostas_SMS.sql";

            return tbViaturasPropostasSMSDal.DevolveRegistos(id, inMotivo, pagina, numeroRegistos, caminhoFicheiro);
        }

        /// <summary>
        /// Returns the DAL's int result; AlteraRegisto and ApagaRegisto report success as a bool.
        /// </summary>
        public int AdicionaRegisto(tbViaturas_Propostas_SMS_Model modelo, out string saiMensagem)
        {
            return tbViaturasPropostasSMSDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AlteraRegisto(tbViaturas_Propostas_SMS_Model modelo, out string saiMensagem)
        {
            return tbViaturasPropostasSMSDal.AlteraRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbViaturasPropostasSMSDal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
