/*
 * Manages vehicle model series. Listing takes code, make, model and description filters plus
 * paging, and the create, update and delete calls are forwarded to a Dal built from the
 * Global_ConnectionGestoc configuration value.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Logic.Zensazo
{
    public class tbWebViaturas_Modelos_Series_Logic
    {
        private Dal.Gestoc.tbWebViaturas_Modelos_Series_Dal tbWebViaturasModelosSeries_Dal = new Dal.Gestoc.tbWebViaturas_Modelos_Series_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        /// <summary>
        /// The filters come first, then the tbWebViaturas_Modelos_Series.sql path, then the page
        /// number and page size, following the Dal's order.
        /// </summary>
        public List<tbWebViaturas_Modelos_Series_Model> DevolveRegistos(int inCodigo, int inMarca, int inModelo, string teDescricao, int numeroPagina, int numeroRegistos)
        {
            string ficheiroSql = pastaFicheirosSql + "tbWebViaturas_Modelos_Series.sql";
            return tbWebViaturasModelosSeries_Dal.DevolveRegistos(inCodigo, inMarca, inModelo, teDescricao, ficheiroSql, numeroPagina, numeroRegistos);
        }

        /// <summary>
        /// The insert returns the Dal's int result; the update and delete below return bools with a
        /// message.
        /// </summary>
        public int NovoViatura_Modelo_Serie(tbWebViaturas_Modelos_Series_Model modelo, out string saiMensagem)
        {
            return tbWebViaturasModelosSeries_Dal.NovoViatura_Modelo_Serie(modelo, out saiMensagem);
        }

        public bool AtualizaViatura_Modelo_Serie(tbWebViaturas_Modelos_Series_Model modelo, out string saiMensagem)
        {
            return tbWebViaturasModelosSeries_Dal.AtualizaViatura_Modelo_Serie(modelo, out saiMensagem);
        }

        /// <summary>
        /// Deletion is keyed by the series id alone.
        /// </summary>
        public bool ApagaViatura_Modelo_Serie(int idSerie, out string saiMensagem)
        {
            return tbWebViaturasModelosSeries_Dal.ApagaViatura_Modelo_Serie(idSerie, out saiMensagem);
        }
    }
}
