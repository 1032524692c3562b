/*
 * Pages through standard sub-families by passing the code, parent family, text filters and paging
 * values to the Dal. It also passes the path of tbWebS_SubFamiliasStd.sql under the request's
 * Querys/Gestoc folder.
 */
using Model.Gestoc;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbWebS_SubFamiliasStd_Logic
    {
        private Dal.Gestoc.tbWebS_SubFamiliasStd_Dal tbWebSSubFamiliasStdDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private string con = "";

        /// <summary>
        /// Builds the Dal from the configured Global_ConnectionGestoc string; the overload below
        /// takes an explicit connection string instead.
        /// </summary>
        public tbWebS_SubFamiliasStd_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebSSubFamiliasStdDal = new Dal.Gestoc.tbWebS_SubFamiliasStd_Dal(con);
        }

        public tbWebS_SubFamiliasStd_Logic(string con)
        {
            this.con = con;
            tbWebSSubFamiliasStdDal = new Dal.Gestoc.tbWebS_SubFamiliasStd_Dal(con);
        }

        /// <summary>
        /// inFamiliaStd is passed to the Dal as a filter alongside the code. The total number of
        /// pages is returned through totalPaginas.
        /// </summary>
        public List<tbWebS_SubFamiliasStd_Model> DevolveRegistos(int inCodigo, int inFamiliaStd, string teDescricao, string teCodigo, string teUtilizador, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            string ficheiroSql = pastaFicheirosSql + "tbWebS_SubFamiliasStd.sql";
            return tbWebSSubFamiliasStdDal.DevolveRegistos(inCodigo, inFamiliaStd, teDescricao, teCodigo, teUtilizador, pagina, numeroRegistos, out totalPaginas, ficheiroSql);
        }
    }
}
