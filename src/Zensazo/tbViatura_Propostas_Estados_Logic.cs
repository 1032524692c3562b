/*
 * Lists, adds, changes and deletes proposal states through tbViatura_Propostas_Estados_Dal, giving
 * the DAL the path of tbViatura_Propostas_Estados.sql for reads. Both fields are set by
 * initializers, so construction performs a configuration lookup and must happen during an HTTP
 * request, because HttpContext.Current is read then.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbViatura_Propostas_Estados_Logic
    {
        /// <summary>
        /// The DAL is built from the "Global_ConnectionZensazo" configuration record.
        /// </summary>
        private tbViatura_Propostas_Estados_Dal tbViatura_Propostas_Estados_Dal =
            new tbViatura_Propostas_Estados_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic()
                .DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        /// <summary>
        /// loInterno is nullable and is passed on as it is; how null filters is left to the DAL and
        /// its query.
        /// </summary>
        public List<tbViatura_Propostas_Estados_Model> DevolveRegistos(int inCodigo, bool? loInterno)
        {
            var caminhoFicheiro = pastaFicheirosSql + "tbViatura_Propostas_Estados.sql";

            return tbViatura_Propostas_Estados_Dal.DevolveRegistos(inCodigo, loInterno, caminhoFicheiro);
        }

        /// <summary>
        /// Returns the DAL's int result, and saiM carries the DAL's message.
        /// </summary>
        public int AdicionaRegisto(tbViatura_Propostas_Estados_Model model, out string saiM)
        {
            return tbViatura_Propostas_Estados_Dal.AdicionaRegisto(model, out saiM);
        }

        public bool AlteraRegisto(tbViatura_Propostas_Estados_Model model, out string saiM)
        {
            return tbViatura_Propostas_Estados_Dal.AlteraRegisto(model, out saiM);
        }

        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbViatura_Propostas_Estados_Dal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
