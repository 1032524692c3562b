/*
 * Forwards a request for the lines of one document, given by number and type, to tbCCCliLinhas_Dal
 * along with the path of tbCCCliLinhas.sql.
 */
using System.Collections.Generic;
using System.Web;
using Model.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    public class tbCCCliLinhas_Logic
    {
        private readonly Dal.Zensazo.tbCCCliLinhas_Dal ccCliLinhasDal;
        /// <summary>
        /// This is resolved through HttpContext.Current while the object is built, before either
        /// constructor body runs. Creating the class outside a web request throws a
        /// NullReferenceException.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbCCCliLinhas_Logic()
        {
            ccCliLinhasDal = new Dal.Zensazo.tbCCCliLinhas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        public tbCCCliLinhas_Logic(string con)
        {
            ccCliLinhasDal = new Dal.Zensazo.tbCCCliLinhas_Dal(con);
        }

        public List<tbCCCliLinhas_Model> DevolveRegistos(int numeroDocumento, string tipoDocumento)
        {
            string sIniFile = pastaFicheirosSql + "tbCCCliLinhas.sql";

            return ccCliLinhasDal.DevolveRegistos(numeroDocumento, tipoDocumento, sIniFile);
        }

    }
}
