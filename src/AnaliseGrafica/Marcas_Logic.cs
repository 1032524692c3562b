/*
 * Resolves SQL script paths under the Querys/AnaliseGrafica folder and passes each, with an
 * entity, seller or operator id, to one Marcas_Dal. That Dal is shared by all three public
 * methods, and each returns its MarcasTop10_Model list unchanged. The Dal is bound at construction
 * to a connection string taken from configuration or given by the caller. Field initialisers call
 * HttpContext.Current, so an instance can only be created while a web request is being served.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.AnaliseGrafica;
using System.Collections.Generic;
using Dal.AnaliseGrafica;

namespace Logic.AnaliseGrafica
{
    public class Marcas_Logic
    {

        private Marcas_Dal marcasDal;

        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/AnaliseGrafica/");
        private readonly string ficheiroCoresXml = System.Web.HttpContext.Current.Server.MapPath("~/Configuracoes/Graficos/CoresGraficos.xml");
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();
        private string con = "";

        #region CTOR

        /// <summary>
        /// Construtor da Class
        /// </summary>
        public Marcas_Logic()
        {
            // The connection string comes from the configuration record Global_ConnectionZensazo.
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            marcasDal = new Marcas_Dal(con);
        }

        /// <summary>
        /// Skips the configuration lookup for the connection string, but the path fields still need
        /// HttpContext.Current.
        /// </summary>
        public Marcas_Logic(string con)
        {
            this.con = con;
            marcasDal = new Marcas_Dal(con);
        }
        #endregion

        /// <summary>
        /// The Marcas_Dal methods take the id first and the script path second, the reverse order
        /// of the Familias_Dal calls.
        /// </summary>
        public List<MarcasTop10_Model> TopMarcas(int inEntidade)
        {
            string ficheiroSql =
                pastaFicheirosSql + "/Marcas_Top10Vendas_AnoAtual.sql";


            List<MarcasTop10_Model> lista = marcasDal.TopMarcas(inEntidade, ficheiroSql);

            return lista;
        }

        public List<MarcasTop10_Model> Vendedor_TopMarcas(int byVendedor)
        {
            string ficheiroSql =
                pastaFicheirosSql + "/VendedoresMarcas_Top10Vendas_AnoAtual.sql";


            List<MarcasTop10_Model> lista = marcasDal.Vendedor_TopMarcas(byVendedor, ficheiroSql);

            return lista;
        }

        public List<MarcasTop10_Model> Operador_TopMarcas(int byOperador)
        {
            string ficheiroSql =
                pastaFicheirosSql + "/OperadoresMarcas_Top10Vendas_AnoAtual.sql";


            List<MarcasTop10_Model> lista = marcasDal.Operador_TopMarcas(byOperador, ficheiroSql);

            return lista;
        }
    }
}
