/*
 * The total and the detail rows of a client's purchases for a rappel share one filter. Both public
 * methods build their parameters through Filtro, so a page of detail always uses the same dates,
 * article scope, client and exclusions as the total it belongs to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Model.Rapel;
using Model.Zensazo;

namespace Dal.GestocOnline.Data.Rapel.Classes
{
    /// <summary>
    /// What a client bought in a rappel's period of the articles it covers (group, family, subfamily, brand: 0 for any),
    /// less its excluded articles; credit documents count against.
    /// </summary>
    public class RapelDal
    {
        private readonly string con;

        public RapelDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Dates are cut to their day. The excluded articles become a comma list of their inArtigo
        /// values: exceptions for articles 12 and 40 give "12,40", and a null list gives an empty
        /// string.
        /// </summary>
        private static Dictionary<string, object> Filtro(DateTime dataInicio, DateTime dataFim, int grupo, int familia, int subFamilia, int marca, int cliente, List<tbRapel_Excecao_Model> excecoes)
        {
            return BaseDados.Parametros(("dataInicio", dataInicio.Date), ("dataFim", dataFim.Date), ("grupo", grupo), ("familia", familia), ("subFamilia", subFamilia),
                ("marca", marca), ("cliente", cliente), ("excluidos", string.Join(",", (excecoes ?? new List<tbRapel_Excecao_Model>()).Select(e => e.inArtigo))));
        }

        /// <summary>
        /// The first row is the total. When the query returns no row, a new empty model is returned
        /// instead of null.
        /// </summary>
        public RapelAcumuladoModel DevolveAcumuladoRapel(DateTime dataInicio, DateTime dataFim, int grupo, int familia, int subFamilia, int marca, int cliente,
            List<tbRapel_Excecao_Model> excecoes, string ficheiroSql)
        {
            return BaseDados.DevolveLista<RapelAcumuladoModel>(con, BaseDados.LeSql(ficheiroSql),
                Filtro(dataInicio, dataFim, grupo, familia, subFamilia, marca, cliente, excecoes)).FirstOrDefault() ?? new RapelAcumuladoModel();
        }

        /// <summary>
        /// Paginacao adds the page number and page size to the same filter that the total uses.
        /// </summary>
        public List<RapelDetaheModel> DevolveDetalhesRapel(DateTime dataInicio, DateTime dataFim, int grupo, int familia, int subFamilia, int marca, int cliente,
            int pagina, int numeroRegistos, List<tbRapel_Excecao_Model> excecoes, string ficheiroSql)
        {
            return BaseDados.DevolveLista<RapelDetaheModel>(con, BaseDados.LeSql(ficheiroSql),
                Filtro(dataInicio, dataFim, grupo, familia, subFamilia, marca, cliente, excecoes).Paginacao(pagina, numeroRegistos));
        }
    }
}
