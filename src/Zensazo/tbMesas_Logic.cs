/*
 * Lists tbMesas records by code, text code, branch and zone, and updates one, through a
 * tbMesas_Dal bound to the configured or supplied connection value. Reads add the tbMesas.sql
 * path.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbMesas_Logic
    {
        /// <summary>
        /// This is mapped from HttpContext.Current when the object is made, so both constructors
        /// require an HTTP request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        private 
            tbMesas_Dal tbMesasDal;

        public tbMesas_Logic()
        {
            tbMesasDal = new tbMesas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        public tbMesas_Logic(string con)
        {
            tbMesasDal = new tbMesas_Dal(con);
        }


        public List<tbMesas_Model> DevolveRegistos(int inCodigo, string teCodigo, int inFilial, int inZona)
        {
            string fich = pastaFicheirosSql + "tbMesas.sql";
            return tbMesasDal.DevolveRegistos(inCodigo, teCodigo, inFilial, inZona, fich);
        }

        /// <summary>
        /// Returns the DAL's flag, with its message in saiMensagem.
        /// </summary>
        public bool AtualizaRegisto(tbMesas_Model modelo, out string saiMensagem)
        {
            return tbMesasDal.AtualizaRegisto(modelo, out saiMensagem);
        }
    }
}
