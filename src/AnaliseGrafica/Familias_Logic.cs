/*
 * Resolves paths to SQL script files in the application's Querys/AnaliseGrafica folder. Each path,
 * together with an entity, seller or operator id, goes to one Familias_Dal, which returns
 * FamiliasTop10_Model lists. The Dal is built once per instance from a connection string that is
 * either read from configuration or supplied by the caller, and all three public methods reuse it.
 * Construction needs a live web request, because the folder path is resolved through
 * HttpContext.Current when the field initialiser runs.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.AnaliseGrafica;
using System.Collections.Generic;
using Dal.AnaliseGrafica;

namespace Logic.AnaliseGrafica
{
    public class Familias_Logic
    {
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/AnaliseGrafica/");
        private Familias_Dal familiasDal;
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();

        private string con = "";

        #region CTOR

        /// <summary>
        /// Construtor da Class
        /// </summary>
        public Familias_Logic()
        {
            // The connection string comes from the configuration record Global_ConnectionZensazo.
            con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            familiasDal = new Familias_Dal(con);
        }

        /// <summary>
        /// Uses the given connection string instead of the configuration record. Field initialisers
        /// still run first, so HttpContext.Current is needed here too.
        /// </summary>
        public Familias_Logic(string con)
        {
            this.con = con;
            familiasDal = new Familias_Dal(con);
        }
        #endregion

        public List<FamiliasTop10_Model> TopFamilias(int inEntidade)
        {
            string ficheiroSql =
                pastaFicheirosSql + "/Familias_Top10Vendas_AnoAtual.sql";
            return familiasDal.TopFamilias(ficheiroSql, inEntidade);

        }
        public List<FamiliasTop10_Model> Vendedor_TopFamilias(int byVendedor)
        {
            string ficheiroSql =
                pastaFicheirosSql + "/VendedorFamilias_Top10Vendas_AnoAtual.sql";
            return familiasDal.Vendedor_TopFamilias(ficheiroSql, byVendedor);

        }
        public List<FamiliasTop10_Model> Operador_TopFamilias(int byOperador)
        {
            string ficheiroSql =
                pastaFicheirosSql + "/OperadorFamilias_Top10Vendas_AnoAtual.sql";
            return familiasDal.Operador_TopFamilias(ficheiroSql, byOperador);

        }
    }
}
