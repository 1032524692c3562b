/*
 * Queries, adds and deletes nomenclature codes for articles. Each call goes to a data-layer object
 * built on the configured or given connection string, and listings also pass the
 * tbCodigo_Nomenclatura.sql path.
 */
using System.Collections.Generic;
using System.Web;
using Model.Zensazo;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
namespace Logic.Zensazo
{
    public class tbCodigo_Nomenclatura_Logic
    {
        private tbCodigo_Nomenclatura_Dal tbCodigoNomenclatura_Dal;
        /// <summary>
        /// MapPath is called in the field initializer, so a current HTTP request is needed to build
        /// this class.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        public tbCodigo_Nomenclatura_Logic()
        {
            tbCodigoNomenclatura_Dal = new tbCodigo_Nomenclatura_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        public tbCodigo_Nomenclatura_Logic(string con)
        {
            tbCodigoNomenclatura_Dal = new tbCodigo_Nomenclatura_Dal(con);
        }
        /// <summary>
        /// Filters by article, code and description, with optional paging passed through unchanged.
        /// </summary>
        public List<tbCodigo_Nomenclatura_Model> DevolveRegistos(int inArtigo, string teCodigo, string teDescricao, int? pagina, int? numeroRegistos)
        {
            string caminho = pastaFicheirosSql + "tbCodigo_Nomenclatura.sql";
            return tbCodigoNomenclatura_Dal.DevolveRegistos(inArtigo, teCodigo, teDescricao, pagina, numeroRegistos, caminho);
        }
        public bool NovoRegisto(tbCodigo_Nomenclatura_Model modelo, out string saiMensagem)
        {
            return tbCodigoNomenclatura_Dal.NovoRegisto(modelo, out saiMensagem);
        }
        /// <summary>
        /// Deletion is keyed by the article code alone, and its result and message come straight
        /// from the data layer.
        /// </summary>
        public bool ApagaRegisto(int inArtigo, out string saiMensagem)
        {
            return tbCodigoNomenclatura_Dal.ApagaRegisto(inArtigo, out saiMensagem);
        }
    }
}
