/*
 * Reads tbEmpresas records through tbEmpresas_Dal, passing it a connection string and the path of
 * tbEmpresas.sql. The connection comes from the Global_ConnectionGestoc configuration entry unless
 * the caller passes one.
 */
using System;
using System.Collections.Generic;
using Model.GestocSistema;
using Dal.GestocSistema;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.GestocSistema
{
    public class tbEmpresas_Logic
    {
        private tbEmpresas_Dal tbEmpresasDal;
        private string con;
        
        /// <summary>
        /// Falls back to the application base directory when there is no current HTTP request, so
        /// this class can be built outside a web request. With a base directory of C:\app\, the
        /// query file becomes C:\app\Querys/GestocSistema/tbEmpresas.sql.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current == null ? 
            AppDomain.CurrentDomain.BaseDirectory + @"Querys/GestocSistema/" :
            System.Web.HttpContext.Current.Server.MapPath("~/Querys/GestocSistema/");

        private readonly Configuracoes_Logic ConfiguracoesLogic = new Configuracoes_Logic();

        public tbEmpresas_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbEmpresasDal = new tbEmpresas_Dal(con);
        }

        public tbEmpresas_Logic(string connection)
        {
            con = connection;
            tbEmpresasDal = new tbEmpresas_Dal(con);
        }

        #region Leitura Informação

        /// <summary>
        /// Passes the name filter and paging values straight through. Null pagina and
        /// numeroRegistos are forwarded as null.
        /// </summary>
        public List<tbEmpresas_Model> DevolveRegistos(int byCodigo, string teDesignacao_Primeira = "", int? pagina = null,
            int? numeroRegistos = null)
        {
            var pastaFicheiroSql = pastaFicheirosSql + "tbEmpresas.sql";

            return tbEmpresasDal.DevolveRegistos(byCodigo, teDesignacao_Primeira, pagina, numeroRegistos,
                pastaFicheiroSql);
        }

        #endregion
    }
}
