/*
 * Reads rubric records by code and adds new ones through tbConRubricas_Dal.
 */
using System.Collections.Generic;
using Dal.Gestoc;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;

namespace Logic.Zensazo
{
    public class tbConRubricas_Logic
    {
        private tbConRubricas_Dal tbConRubricasDal;
        /// <summary>
        /// Requires a live web request when constructing, since HttpContext.Current is dereferenced
        /// without a null check.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/"); 

        private string con = "";

        /// <summary>
        /// Takes the connection string from the Global_ConnectionGestoc configuration entry.
        /// </summary>
        public tbConRubricas_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbConRubricasDal = new tbConRubricas_Dal(con);
        }

        public tbConRubricas_Logic(string con)
        {
            this.con = con;
            tbConRubricasDal = new tbConRubricas_Dal(con);
        }

        /// <summary>
        /// Forwards the code with the path of tbConRubricas.sql.
        /// </summary>
        public List<tbConRubricas_Model> DevolveRegistos(int inCodigo)
        {
            var ficheiroSql = pastaFicheirosSql + "tbConRubricas.sql";
            return tbConRubricasDal.DevolveRegistos(inCodigo, ficheiroSql);
        }

        public bool AdicionaRegisto(tbConRubricas_Model modelo, out string saiMensagem)
        {
            return tbConRubricasDal.AdicionaRegisto(modelo, out saiMensagem);
        }
    }
}
