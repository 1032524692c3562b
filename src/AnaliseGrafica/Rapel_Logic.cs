/*
 * Passes a client entity id and the path of the Rapel_Cliente.sql script to a Rapel_Dal and
 * returns the Rapel_Model list it gives back without changes. The Dal is created once per instance
 * from a connection string taken from configuration or passed in. The path fields rely on
 * HttpContext.Current at construction, so instances need a running web request.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.AnaliseGrafica;
using System.Collections.Generic;
using Dal.AnaliseGrafica;

namespace Logic.AnaliseGrafica
{
    public class Rapel_Logic
    {
        private Rapel_Dal rapelDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/AnaliseGrafica/");
        private readonly string ficheiroCoresXml = System.Web.HttpContext.Current.Server.MapPath("~/Configuracoes/Graficos/CoresGraficos.xml");
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();
        private string con = "";

        #region CTOR

        /// <summary>
        /// Construtor da Class
        /// </summary>
        public Rapel_Logic()
        {
            // The connection string comes from the configuration record Global_ConnectionZensazo.
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            rapelDal = new Rapel_Dal(con);
        }

        /// <summary>
        /// Takes the connection string directly instead of reading it from configuration;
        /// HttpContext.Current is still required by the field initialisers.
        /// </summary>
        public Rapel_Logic(string con)
        {
            this.con = con;
            rapelDal = new Rapel_Dal(con);
        }
        #endregion


        public List<Rapel_Model> DevolveRegistos(int inEntidade)
        {
            string ficheiroSql =
                pastaFicheirosSql + "/Rapel_Cliente.sql";


            List<Rapel_Model> lista = rapelDal.DevolveRegistos(inEntidade, ficheiroSql);
            return lista;
        }
    }
}
