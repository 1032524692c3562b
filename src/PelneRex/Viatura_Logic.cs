/*
 * Returns Viatura_Model records from Viatura_Dal. It passes byFilial, matricula and the nullable
 * loInterna filter together with the tbViatura.sql file under ~/Querys/RotaMais/. The connection
 * string comes from the constructor argument or from the "Global_ConnectionGestoc" setting, and is
 * kept in con.
 */
using Dal.GestocOnline.Data;
using Dal.RotaMais;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.PelneRex;
using Model.RotaMais;
using System.Collections.Generic;
using System.Web;
using System.Web.Hosting;

namespace Logic.PelneRex
{
    public class Viatura_Logic
    {
        private Viatura_Dal tbViaturaDal;

        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RotaMais/");
        string con = "";
        public Viatura_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbViaturaDal = new Viatura_Dal(con);
        }
        public Viatura_Logic(string con)
        {
            this.con = con;
            tbViaturaDal = new Viatura_Dal(con);
        }

        /// <summary>
        /// loInterna is forwarded as it is, null included, so this layer adds no default.
        /// </summary>
        public List<Viatura_Model> DevolveRegistos(short byFilial, string matricula, bool? loInterna)
        {
            string fileNameSql = pastaFicheirosSql + "tbViatura.sql";
            List<Viatura_Model> listaViatura = tbViaturaDal.DevolveRegistos(byFilial, matricula, loInterna, fileNameSql);
            return listaViatura;
        }
    }
}
