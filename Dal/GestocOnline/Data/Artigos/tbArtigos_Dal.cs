/*
 * Reads an article's monthly totals, the stock value and a paged stock detail. Each comes from a
 * SQL file run through BaseDados on the connection string given at construction.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Model.Artigos;

namespace Dal.GestocOnline.Data.Classes
{
    /// <summary>
    /// An article's sales per month (this year and the last) and the value of the stock.
    /// </summary>
    public class tbArtigos_Dal
    {
        private readonly string con;

        public tbArtigos_Dal(string con)
        {
            this.con = con;
        }

        public List<ArtigosAcumulados_Model> DevolveRegistos(int idArtigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<ArtigosAcumulados_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("idArtigo", idArtigo)));
        }

        public ArtigosExistencias_Model DevoExistencias(string ficheiroSql)
        {
            // Takes only the first row; with no rows an empty model is returned, so callers never
            // get null.
            return BaseDados.DevolveLista<ArtigosExistencias_Model>(con, BaseDados.LeSql(ficheiroSql)).FirstOrDefault() ?? new ArtigosExistencias_Model();
        }

        public List<ArtigosExistenciasDetalhe_Model> DevolveExistenciasDetalhe(int pagina, int numeroRegistos, string ficheiroSql)
        {
            // No filters are sent: the parameters hold only what Paginacao adds for the page.
            return BaseDados.DevolveLista<ArtigosExistenciasDetalhe_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros().Paginacao(pagina, numeroRegistos));
        }
    }
}
