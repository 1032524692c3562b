/*
 * Lists and adds postal codes through one data-layer object. Listing passes the filters and the
 * tbCodigos_Postais.sql path.
 */
using System.Collections.Generic;
using System.Web;
using Model.Zensazo;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    public class tbCodigos_Postais_Logic
    {
        /// <summary>
        /// Built in a field initializer that reads "Global_ConnectionZensazo", so every instance
        /// uses the configured connection; there is no constructor that takes one.
        /// </summary>
        private Dal.Zensazo.tbCodigos_Postais_Dal tbCodigos_PostaisDal = new tbCodigos_Postais_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        public List<tbCodigos_Postais_Model> DevolveRegistos(int inCodigo, string teDescricao, int? pagina, int? numeroRegistos)
        {
            string caminho = pastaFicheirosSql + "tbCodigos_Postais.sql";
            return tbCodigos_PostaisDal.DevolveRegistos(inCodigo, teDescricao, pagina, numeroRegistos, caminho);
        }
        /// <summary>
        /// Returns the data layer's int result, with its message in saiMensagem.
        /// </summary>
        public int NovoCodigo_Postal(tbCodigos_Postais_Model modelo, out string saiMensagem)
        {
            return tbCodigos_PostaisDal.NovoCodigo_Postal(modelo, out saiMensagem);
        }
    }
}
