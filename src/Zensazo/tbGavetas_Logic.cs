/*
 * Lists drawers by code, description and branch, adding the tbGavetas.sql path to each query. The
 * work goes through a tbGavetas_Dal bound either to the Global_ConnectionGestoc value or to a
 * connection value from the caller.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbGavetas_Logic
    {
        /// <summary>
        /// Because this is a field initializer, both constructors need a current HTTP request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        private readonly tbGavetas_Dal tbGavetasDal;
        /// <summary>
        /// Holds the same value the DAL was created with.
        /// </summary>
        private string con = "";

        public tbGavetas_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbGavetasDal = new tbGavetas_Dal(con);
        }

        public tbGavetas_Logic(string con)
        {
            this.con = con;
            tbGavetasDal = new tbGavetas_Dal(con);
        }

        public List<tbGavetas_Model> DevolveRegistos(int inCodigo, string teDescricao, int inFilial)
        {
            string fich = pastaFicheirosSql + "tbGavetas.sql";
            return tbGavetasDal.DevolveRegistos(inCodigo, teDescricao, inFilial, fich);
        }
    }
}
