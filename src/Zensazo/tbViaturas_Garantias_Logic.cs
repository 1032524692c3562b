/*
 * Reads, inserts and deletes tbViaturas_Garantias records, each call going straight to the single
 * DAL created in the constructor. Reads filter by the designation text and pass the path of
 * tbViaturas_Garantias.sql.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Thin wrapper over tbViaturas_Garantias_Dal, whose SQL text lives in the Querys/Zensazo
    /// folder.
    /// </summary>
    public class tbViaturas_Garantias_Logic
    {
        private tbViaturas_Garantias_Dal tbViaturasGarantias_Dal;
        /// <summary>
        /// HttpContext.Current is read in this initializer before either constructor body runs, so
        /// even the constructor that takes a connection string needs an active request.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        private string con = "";

        public tbViaturas_Garantias_Logic()
        {
            // The connection string is read from the "Global_ConnectionZensazo" configuration
            // record on every construction.
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbViaturasGarantias_Dal = new tbViaturas_Garantias_Dal(con);
        }

        /// <summary>
        /// Lets the caller choose the database without any configuration lookup.
        /// </summary>
        public tbViaturas_Garantias_Logic(string con)
        {
            this.con = con;
            tbViaturasGarantias_Dal = new tbViaturas_Garantias_Dal(con);
        }
        public List<tbViaturas_Garantias_Model> DevolveRegistos(string teEntidadeGarantiaDesignacao)
        {
            var caminhoFicheiro = pastaFicheirosSql + "tbViaturas_Garantias.sql";
            return tbViaturasGarantias_Dal.DevolveRegistos(teEntidadeGarantiaDesignacao, caminhoFicheiro);
        }

        public bool InsereRegisto(tbViaturas_Garantias_Model modelo, out string saiMensagem)
        {
            return tbViaturasGarantias_Dal.InsereRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Deletion takes the whole model rather than a single key; the DAL decides which of its
        /// fields identify the row.
        /// </summary>
        public bool ApagaRegisto(tbViaturas_Garantias_Model modelo, out string saiMensagem)
        {
            return tbViaturasGarantias_Dal.ApagaRegisto(modelo, out saiMensagem);
        }
    }
}
