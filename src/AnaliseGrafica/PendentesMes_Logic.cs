/*
 * Passes a client entity id and the path of the PendentesMes_Cliente.sql script to a
 * PendentesMes_Dal and returns its PendentesMes_Model list as is. The Dal is created once per
 * instance with a connection string read from the configuration record or supplied by the caller.
 * Path fields use HttpContext.Current during initialisation, so the class can only be built inside
 * a web request.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.AnaliseGrafica;
using System.Collections.Generic;
using Dal.AnaliseGrafica;

namespace Logic.AnaliseGrafica
{
    public class PendentesMes_Logic
    {

        private PendentesMes_Dal pendentesMesDal;

        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/AnaliseGrafica/");
        private readonly string ficheiroCoresXml = System.Web.HttpContext.Current.Server.MapPath("~/Configuracoes/Graficos/CoresGraficos.xml");
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();
        private string con = "";
        #region CTOR

        /// <summary>
        /// Construtor da Class
        /// </summary>
        public PendentesMes_Logic()
        {
            // The connection string comes from the configuration record Global_ConnectionZensazo.
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            pendentesMesDal = new PendentesMes_Dal(con);
        }

        /// <summary>
        /// Bypasses the configuration lookup; the supplied string is used only to build the Dal.
        /// </summary>
        public PendentesMes_Logic(string con)
        {
            this.con = con;
            pendentesMesDal = new PendentesMes_Dal(con);
        }
        #endregion

        public List<PendentesMes_Model> DevolveRegistos(int inEntidade)
        {
            string ficheiroSql =
                pastaFicheirosSql + "/PendentesMes_Cliente.sql";


            List<PendentesMes_Model> lista = pendentesMesDal.DevolveRegistos(inEntidade, ficheiroSql);

            return lista;
        }
    }
}
