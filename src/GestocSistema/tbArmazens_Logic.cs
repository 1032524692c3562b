/*
 * Reads tbArmazens records by giving tbArmazens_Dal a connection string and the path of
 * tbArmazens.sql. The default constructor takes the connection from the
 * Global_ConnectionGestocSistema configuration entry.
 */
using System.Collections.Generic;
using Dal.GestocSistema;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.GestocSistema;

namespace Logic.GestocSistema
{
    public class tbArmazens_Logic
    {
        private tbArmazens_Dal tbArmazensDal;
        
        /// <summary>
        /// This field initializer runs before either constructor body and reads
        /// HttpContext.Current. Constructing the class with no current HTTP request therefore
        /// throws NullReferenceException.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server
            .MapPath("~/Querys/GestocSistema/");

        public tbArmazens_Logic()
        {
            var configuracoesLogic = new Configuracoes_Logic();
            tbArmazensDal =
                new tbArmazens_Dal(configuracoesLogic.DevolveRegistoUnico("Global_ConnectionGestocSistema").Valor);
        }

        public tbArmazens_Logic(string con)
        {
            tbArmazensDal = new tbArmazens_Dal(con);
        }

        public List<tbArmazens_Model> DevolveRegistos(int armazem)
        {
            var pastaFicheiroSql = pastaFicheirosSql + "tbArmazens.sql";
            return tbArmazensDal.DevolveRegistos(armazem, pastaFicheiroSql);
        }

        /// <summary>
        /// Differs from DevolveRegistos only by passing 0 as the armazem argument.
        /// </summary>
        public List<tbArmazens_Model> DevolveTodos()
        {
            var pastaFicheiroSql = pastaFicheirosSql + "tbArmazens.sql";
            return tbArmazensDal.DevolveRegistos(0, pastaFicheiroSql);
        }
    }
}
