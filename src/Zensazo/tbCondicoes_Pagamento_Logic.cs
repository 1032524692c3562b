/*
 * Fetches payment condition records by code through tbCondicoes_Pagamento_Dal.
 */
using System;
using System.Collections.Generic;
using Dal.Gestoc;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbCondicoes_Pagamento_Logic
    {
        private tbCondicoes_Pagamento_Dal tbCondicoes_PagamentoDal;
        /// <summary>
        /// Falls back to the application base directory when there is no web request, so this class
        /// can also run outside one.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current != null ? System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/") : AppDomain.CurrentDomain.BaseDirectory + @"Querys/Gestoc/";

        /// <summary>
        /// The connection string is not kept in a field; only the Dal receives it.
        /// </summary>
        public tbCondicoes_Pagamento_Logic()
        {
            tbCondicoes_PagamentoDal =
                new tbCondicoes_Pagamento_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc")
                    .Valor);
        }

        public tbCondicoes_Pagamento_Logic(string con)
        {
            tbCondicoes_PagamentoDal = new tbCondicoes_Pagamento_Dal(con);
        }

        /// <summary>
        /// Forwards the code with the path of tbCondicoes_Pagamento.sql.
        /// </summary>
        public List<tbCondicoes_Pagamento_Model> DevolveRegistos(int byCodigo)
        {
            var ficheiroSql = pastaFicheirosSql + "tbCondicoes_Pagamento.sql";
            return tbCondicoes_PagamentoDal.DevolveRegistos(byCodigo, ficheiroSql);
        }
    }
}
