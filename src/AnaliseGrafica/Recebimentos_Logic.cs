/*
 * Forwards a client entity id, a document-type string and the path of the
 * Clientes_Recebimentos.sql script to a Recebimentos_Dal. It returns the Dal's
 * Cliente_Recebimentos_Model list unchanged. The Dal is created per instance from a configured or
 * caller-supplied connection string, and path fields need HttpContext.Current at construction.
 */
using Dal.AnaliseGrafica;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.AnaliseGrafica;
using System.Collections.Generic;

namespace Logic.AnaliseGrafica
{
    public class Recebimentos_Logic
    {

        private Recebimentos_Dal recebimentosDal;

        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/AnaliseGrafica/");
        private readonly string ficheiroCoresXml = System.Web.HttpContext.Current.Server.MapPath("~/Configuracoes/Graficos/CoresGraficos.xml");
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();
        private string con = "";
        #region CTOR

        /// <summary>
        /// Construtor da Class
        /// </summary>
        public Recebimentos_Logic()
        {
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            recebimentosDal = new Recebimentos_Dal(con);
        }

        public Recebimentos_Logic(string con)
        {
            this.con = con;
            recebimentosDal = new Recebimentos_Dal(con);
        }
        #endregion

        /// <summary>
        /// tiposDocumento goes to the Dal exactly as received; unlike the seller and operator
        /// totals, it is not split on ';' here.
        /// </summary>
        public List<Cliente_Recebimentos_Model> DevolveRegistos(int inEntidade, string tiposDocumento)
        {
            string ficheiroSql =
                pastaFicheirosSql + "/Clientes_Recebimentos.sql";


            List<Cliente_Recebimentos_Model> lista = recebimentosDal.DevolveRegistos(inEntidade, tiposDocumento, ficheiroSql);
            return lista;
        }
    }
}
