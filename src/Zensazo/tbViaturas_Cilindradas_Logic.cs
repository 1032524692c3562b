/*
 * Passes vehicle engine-size records to their data layer to read, add, change and delete them. The
 * data layer and the SQL folder are both set up in field initializers.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// Description: tbViaturas_Cilindradas_Logic
    /// </summary>
    public class tbViaturas_Cilindradas_Logic
    {
        /// <summary>
        /// Built once for each instance from the Global_ConnectionZensazo setting. There is no
        /// constructor that accepts another connection string.
        /// </summary>
        private tbViaturas_Cilindradas_Dal tbViaturas_Cilindradas_Dal = new tbViaturas_Cilindradas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        /// <summary>
        /// HttpContext.Current is read with no null check, so an instance can only be created
        /// during a web request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        public tbViaturas_Cilindradas_Logic()
        {
        }

        public List<tbViaturas_Cilindradas_Model> DevolveRegistos(int inCodigo, string teDescricao, int inArtigo)
        {
            string caminhoSql = pastaFicheirosSql + "tbViaturas_Cilindradas.sql";
            // Filters by code, description and article, using the tbViaturas_Cilindradas.sql file.
            return tbViaturas_Cilindradas_Dal.DevolveRegistos(inCodigo, teDescricao, inArtigo, caminhoSql);
        }

        public int AdicionaRegisto(tbViaturas_Cilindradas_Model modelo, out string saiMensagem)
        {
            // Returns an int from the data layer together with a message.
            return tbViaturas_Cilindradas_Dal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AlteraRegisto(tbViaturas_Cilindradas_Model modelo, out string saiMensagem)
        {
            return tbViaturas_Cilindradas_Dal.AlteraRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbViaturas_Cilindradas_Dal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
