/*
 * Reads tbOperadores_Perfil records by passing the path of tbOperadores_Perfil.sql to
 * tbOperadores_Perfil_Dal. It uses the Global_ConnectionGestocSistema configuration entry or a
 * connection string supplied by the caller.
 */
using System.Collections.Generic;
using Model.GestocSistema;
using Dal.GestocSistema;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.GestocSistema
{
    public class tbOperadores_Perfil_Logic
    {
        private tbOperadores_Perfil_Dal tbOperadoresDal;
        
        
        /// <summary>
        /// This field initializer runs before the constructor body, so construction needs a current
        /// HTTP request or it throws NullReferenceException.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server
            .MapPath("~/Querys/GestocSistema/");

        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();

        private string con = "";

        public tbOperadores_Perfil_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocSistema").Valor;
            tbOperadoresDal = new tbOperadores_Perfil_Dal(con);
        }
        
        public tbOperadores_Perfil_Logic(string con)
        {
            this.con = con;
            tbOperadoresDal = new tbOperadores_Perfil_Dal(con);
        }
        #region Leitura Informação

        /// <summary>
        /// Passes only the query path, with no filter arguments.
        /// </summary>
        public List<tbOperadores_Perfil_Model> DevolveRegistos()
        {
            var pastaFicheiroSql = pastaFicheirosSql + "tbOperadores_Perfil.sql";

            return tbOperadoresDal.DevolveRegistos(pastaFicheiroSql);
        }

        #endregion
    }
}
