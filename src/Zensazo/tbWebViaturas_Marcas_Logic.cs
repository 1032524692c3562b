/*
 * Lists, creates and updates vehicle makes through a Dal created as a field initializer from the
 * Global_ConnectionGestoc configuration value.
 */
using Model.Gestoc;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbWebViaturas_Marcas_Logic
    {
        private Dal.Gestoc.tbWebViaturas_Marcas_Dal tbWebViaturasMarcas_Dal = new Dal.Gestoc.tbWebViaturas_Marcas_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        /// <summary>
        /// The path to tbWebViaturas_Marcas.sql is passed before the page number and page size,
        /// matching the Dal's parameter order.
        /// </summary>
        public List<tbWebViaturas_Marcas_Model> DevolveRegistos(int inCodigo, string teDescricao, int numeroPagina, int numeroRegistos)
        {
            string ficheiroSql = pastaFicheirosSql + "tbWebViaturas_Marcas.sql";
            return tbWebViaturasMarcas_Dal.DevolveRegistos(inCodigo, teDescricao, ficheiroSql, numeroPagina, numeroRegistos);
        }

        /// <summary>
        /// Creation returns the Dal's int result, while the update below returns a bool; both give
        /// the Dal's message in saiMensagem.
        /// </summary>
        public int NovaViatura_Marca(tbWebViaturas_Marcas_Model modelo, out string saiMensagem)
        {
            return tbWebViaturasMarcas_Dal.NovaViatura_Marca(modelo, out saiMensagem);
        }

        public bool AtualizaViatura_Marca(tbWebViaturas_Marcas_Model modelo, out string saiMensagem)
        {
            return tbWebViaturasMarcas_Dal.AtualizaViatura_Marca(modelo, out saiMensagem);
        }
    }
}
