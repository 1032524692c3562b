/*
 * Lists, creates and updates tbViaturas_Marcas records through tbViaturas_Marcas_Dal, and reads
 * use tbViaturas_Marcas.sql from the Querys/Zensazo folder.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbViaturas_Marcas_Logic
    {
        /// <summary>
        /// Field initializers run in declaration order, so the SQL folder is resolved from the
        /// current HTTP request before the DAL's configuration lookup. Both steps happen on every
        /// construction.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        /// <summary>
        /// No constructor takes a connection string here; the DAL is always built from the
        /// "Global_ConnectionZensazo" configuration record.
        /// </summary>
        private tbViaturas_Marcas_Dal tbViaturas_MarcasDal =
            new tbViaturas_Marcas_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic()
                .DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        public List<tbViaturas_Marcas_Model> DevolveRegistos(int inCodigo, string teDescricao, int numeroPagina, int numeroRegistos)
        {
            var caminhoFicheiro = pastaFicheirosSql + "tbViaturas_Marcas.sql";

            // The paging values reach the DAL after the SQL file path, which is a different order
            // from this method's own parameters.
            return tbViaturas_MarcasDal.DevolveRegistos(inCodigo, teDescricao, caminhoFicheiro, numeroPagina, numeroRegistos);
        }

        /// <summary>
        /// Returns the DAL's int result; AtualizaViatura_Marca reports success as a bool.
        /// </summary>
        public int NovaViatura_Marca(tbViaturas_Marcas_Model modelo, out string saiMensagem)
        {

            return tbViaturas_MarcasDal.NovaViatura_Marca(modelo, out saiMensagem);
        }

        public bool AtualizaViatura_Marca(tbViaturas_Marcas_Model modelo, out string saiMensagem)
        {
            return tbViaturas_MarcasDal.AtualizaViatura_Marca(modelo, out saiMensagem);
        }
    }
}
