/*
 * Hands removal records to the history data layer, which holds the database connection. The
 * parameterless constructor looks up the connection string stored under Global_ConnectionGestoc,
 * and the other constructor takes it from the caller.
 */
using System.Web;
using Dal.GestocHistorico;
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Model.GestocHistorico;

namespace Logic.GestocHistorico
{
    public class tbRemocoes_Logic
    {
        private tbRemocoes_Dal tbRemocoesDal;
        /// <summary>
        /// Field initializers run before either constructor body, so building this class needs a
        /// current HTTP request.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private string con = "";

        public tbRemocoes_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;

            tbRemocoesDal = new tbRemocoes_Dal(con);
        }

        public tbRemocoes_Logic(string con)
        {
            this.con = con;
            tbRemocoesDal = new tbRemocoes_Dal(con);
        }

        public bool AdicionaRegisto(tbRemocoes_Model modelo, out string saiMensagem)
        {
            return tbRemocoesDal.AdicionaRegisto(modelo, out saiMensagem);
        }
    }
}
