/*
 * Pages through standard families by passing the filters, page number and page size to the Dal,
 * together with the path of tbWebS_FamiliasStd.sql in the request's Querys/Gestoc folder. The
 * constructor builds the Dal from either the configured Global_ConnectionGestoc string or a
 * connection string supplied by the caller.
 */
using Model.Gestoc;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbWebS_FamiliasStd_Logic
    {
        private Dal.Gestoc.tbWebS_FamiliasStd_Dal tbWebSFamiliasStdDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private string con = "";

        public tbWebS_FamiliasStd_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebSFamiliasStdDal = new Dal.Gestoc.tbWebS_FamiliasStd_Dal(con);
        }

        public tbWebS_FamiliasStd_Logic(string con)
        {
            this.con = con;
            tbWebSFamiliasStdDal = new Dal.Gestoc.tbWebS_FamiliasStd_Dal(con);
        }

        /// <summary>
        /// The page number and page size are nullable and passed through unchanged. The total
        /// number of pages comes back through the out parameter.
        /// </summary>
        public List<tbWebS_FamiliasStd_Model> DevolveRegistos(int inCodigo, string teDescricao, string teCodigo, string teUtilizador, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            string ficheiroSql = pastaFicheirosSql + "tbWebS_FamiliasStd.sql";
            return tbWebSFamiliasStdDal.DevolveRegistos(inCodigo, teDescricao, teCodigo, teUtilizador, pagina, numeroRegistos, out totalPaginas, ficheiroSql);
        }
    }
}
