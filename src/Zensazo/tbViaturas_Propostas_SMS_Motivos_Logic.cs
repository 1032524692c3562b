/*
 * Lists, adds, changes and deletes tbViaturas_Propostas_SMS_Motivos records, each method being a
 * direct call on one tbViaturas_Propostas_SMS_Motivos_Dal. Reads pass the path of
 * tbViaturas_Propostas_SMS_Motivos.sql from the folder resolved during the current HTTP request.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbViaturas_Propostas_SMS_Motivos_Logic
    {
        private tbViaturas_Propostas_SMS_Motivos_Dal tbViaturasPropostasSMSMotivosDal;
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbViaturas_Propostas_SMS_Motivos_Logic()
        {
            // Builds the DAL from the "Global_ConnectionZensazo" configuration record; the other
            // constructor skips that lookup and uses the given string.
            tbViaturasPropostasSMSMotivosDal = new tbViaturas_Propostas_SMS_Motivos_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbViaturas_Propostas_SMS_Motivos_Logic(string con)
        {
            tbViaturasPropostasSMSMotivosDal = new tbViaturas_Propostas_SMS_Motivos_Dal(con);
        }

        public List<tbViaturas_Propostas_SMS_Motivos_Model> DevolveRegistos(int id, int? pagina, int? numeroRegistos)
        {
            var caminhoFicheiro = pastaFicheirosSql + "tbViaturas_Propostas_SMS_Motivos.sql";

            // Paging is optional, and the SQL file path comes last in the DAL call.
            return tbViaturasPropostasSMSMotivosDal.DevolveRegistos(id, pagina, numeroRegistos, caminhoFicheiro);
        }

        /// <summary>
        /// Returns the DAL's int result. AlteraRegisto and ApagaRegisto report success as a bool,
        /// with saiMensagem or saiM carrying the DAL's message.
        /// </summary>
        public int AdicionaRegisto(tbViaturas_Propostas_SMS_Motivos_Model modelo, out string saiMensagem)
        {
            return tbViaturasPropostasSMSMotivosDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AlteraRegisto(tbViaturas_Propostas_SMS_Motivos_Model modelo, out string saiMensagem)
        {
            return tbViaturasPropostasSMSMotivosDal.AlteraRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbViaturasPropostasSMSMotivosDal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
