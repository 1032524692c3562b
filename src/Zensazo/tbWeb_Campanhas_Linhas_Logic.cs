/*
 * Campaign-line records are read, added and deleted by forwarding each call to a data-access
 * object that owns the connection string. The connection string comes either from the
 * configuration record "Global_ConnectionZensazo" or from the caller. Reads also pass the path of
 * a SQL file in the application's Querys/Zensazo folder.
 */
using Dal.Zensazo;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbWeb_Campanhas_Linhas_Logic
    {
        private tbWeb_Campanhas_Linhas_Dal tbWebCampanhasLinhasDal;
        /// <summary>
        /// The path is resolved through HttpContext.Current when the object is built, so instances
        /// can only be created while a web request is being handled.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        string  con = "";
        public tbWeb_Campanhas_Linhas_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbWebCampanhasLinhasDal = new tbWeb_Campanhas_Linhas_Dal(con);
        }

        public tbWeb_Campanhas_Linhas_Logic(string con)
        {
            this.con = con;
            tbWebCampanhasLinhasDal = new tbWeb_Campanhas_Linhas_Dal(con);
        }

        /// <summary>
        /// The Dal fills totalPaginas; the paging arguments are nullable and go through unchanged.
        /// </summary>
        public List<tbWeb_Campanhas_Linhas_Model> DevolveRegistos(int inRegisto, int inCampanha, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            string ficheiroSql = this.pastaFicheirosSql + "tbWeb_Campanhas_Linhas.sql";

            // The SQL file path is built on every call and handed to the Dal, which runs the
            // query.
            return tbWebCampanhasLinhasDal.DevolveRegistos(inRegisto, inCampanha, pagina, numeroRegistos, out totalPaginas, ficheiroSql);
        }

        public int AdicionaRegisto(tbWeb_Campanhas_Linhas_Model modelo, out string saiMensagem)
        {
            return tbWebCampanhasLinhasDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inRegisto, out string saiM)
        {
            return tbWebCampanhasLinhasDal.ApagaRegisto(inRegisto, out saiM);
        }
    }
}
