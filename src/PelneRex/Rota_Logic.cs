/*
 * Returns Rota_Model records from Rota_Dal, filtered by incodigo and filial, and hands the Dal the
 * tbRotas.sql file under ~/Querys/RotaMais/ to run. The Dal's connection comes from the
 * constructor argument or from the "Global_ConnectionGestoc" setting.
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
    public class Rota_Logic
    {
        private Rota_Dal tbRotaDal;

        /// <summary>
        /// Needs a live HTTP request at construction, because HttpContext.Current supplies the path
        /// mapping.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RotaMais/");
        public Rota_Logic()
        {
            tbRotaDal = new Rota_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }
        public Rota_Logic(string con)
        {
            tbRotaDal = new Rota_Dal(con);
        }

        public List<Rota_Model> DevolveRegistos(int incodigo, int filial)
        {
            string fileNameSql = pastaFicheirosSql + "tbRotas.sql";
            List<Rota_Model> lis = tbRotaDal.DevolveRegistos(incodigo, filial, fileNameSql);
            return lis;
        }
    }
}
