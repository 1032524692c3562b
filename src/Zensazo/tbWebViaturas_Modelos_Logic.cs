/*
 * Lists, creates, updates and deletes vehicle models by delegating to a Dal built during field
 * initialisation from the Global_ConnectionGestoc configuration value. Construction also reads
 * HttpContext.Current to locate the Querys/Gestoc folder, so it needs an active request.
 */
using Model.Gestoc;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbWebViaturas_Modelos_Logic
    {
        private Dal.Gestoc.tbWebViaturas_Modelos_Dal tbWebViaturasModelos_Dal = new Dal.Gestoc.tbWebViaturas_Modelos_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        /// <summary>
        /// inMarca is passed to the Dal as a filter. The SQL file path goes between the filters and
        /// the paging arguments.
        /// </summary>
        public List<tbWebViaturas_Modelos_Model> DevolveRegistos(int inCodigo, string teDescricao, int inMarca, int numeroPagina, int numeroRegistos)
        {
            string ficheiroSql = pastaFicheirosSql + "tbWebViaturas_Modelos.sql";
            return tbWebViaturasModelos_Dal.DevolveRegistos(inCodigo, teDescricao, inMarca, ficheiroSql, numeroPagina, numeroRegistos);
        }

        /// <summary>
        /// The insert returns the Dal's int result rather than a success flag.
        /// </summary>
        public int NovoViatura_Modelo(tbWebViaturas_Modelos_Model modelo, out string saiMensagem)
        {
            return tbWebViaturasModelos_Dal.NovoViatura_Modelo(modelo, out saiMensagem);
        }

        public bool AtualizaViatura_Modelo(tbWebViaturas_Modelos_Model modelo, out string saiMensagem)
        {
            return tbWebViaturasModelos_Dal.AtualizaViatura_Modelo(modelo, out saiMensagem);
        }

        /// <summary>
        /// Deletion is by model id alone.
        /// </summary>
        public bool ApagaViatura_Modelo(int idModelo, out string saiMensagem)
        {
            return tbWebViaturasModelos_Dal.ApagaViatura_Modelo(idModelo, out saiMensagem);
        }
    }
}
