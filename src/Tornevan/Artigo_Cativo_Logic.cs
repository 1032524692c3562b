/*
 * Reads the ordered quantity of a held article through Artigo_Cativo_Dal, using ArtigoCativo.sql
 * from the app's ~/Querys/Tornevan/ folder. The parameterless constructor takes the connection
 * string from configuration, while the other accepts one. The query folder is resolved in a field
 * initializer under either constructor, so a live HttpContext is always required.
 */
using Dal.Tornevan;
using System.Collections.Generic;
using System.Web;

namespace Logic.Tornevan
{
    public class Artigo_Cativo_Logic
    {
        private Artigo_Cativo_Dal artigo_Cativo_Dal;
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Tornevan/");

        public Artigo_Cativo_Logic()
        {
            artigo_Cativo_Dal = new Artigo_Cativo_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        public Artigo_Cativo_Logic(string con)
        {
            this.artigo_Cativo_Dal = new Artigo_Cativo_Dal(con);
        }

        #region Devolve


        /// <summary>
        /// Returns the float produced by the DAL unchanged. How the state id, document list,
        /// reference and warehouse filter the rows is set by ArtigoCativo.sql.
        /// </summary>
        public float DevolveQuantidadeEncomendadaArtigoCativo(int idEstadoOrNaoFaturada, List<string> docsOrs,
            string referencia, int idArmazem)
        {
            string pasta = pastaFicheirosSql + "ArtigoCativo.sql";

            return artigo_Cativo_Dal.DevolveQuantidadeEncomendadaArtigoCativo(idEstadoOrNaoFaturada, docsOrs,
                referencia, idArmazem, pasta);
        }

        #endregion


    }
}
