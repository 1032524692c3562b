/*
 * Lists tbMoradas records for one entity, given by its code and teEntidade_Tipo. Both values and
 * the tbMoradas.sql path are passed to a tbMoradas_Dal bound to the configured or supplied
 * connection value.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbMoradas_Logic
    {
        /// <summary>
        /// A current HTTP request is required at construction, whichever constructor is used.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        private 
            tbMoradas_Dal tbMoradasDal;
        /// <summary>
        /// Holds the same value used to create the DAL.
        /// </summary>
        private string con = "";

        public tbMoradas_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbMoradasDal = new tbMoradas_Dal(con);
        }

        public tbMoradas_Logic(string con)
        {
            this.con = con;
            tbMoradasDal = new tbMoradas_Dal(con);
        }

        public List<tbMoradas_Model> DevolveRegistos(int inEntidade, string teEntidade_Tipo)
        {
            string fich = pastaFicheirosSql + "tbMoradas.sql";
            return tbMoradasDal.DevolveRegistos(inEntidade, teEntidade_Tipo, fich);
        }
    }
}
