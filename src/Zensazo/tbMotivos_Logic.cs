/*
 * Looks up tbMotivos records by passing a code and a description filter, plus the path of
 * tbMotivos.sql, to tbMotivos_Dal. The query folder field is resolved through HttpContext.Current
 * when the object is created, so both constructors need a current web request. The parameterless
 * constructor also reads the Global_ConnectionZensazo configuration entry.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbMotivos_Logic
    {
        #region Variaveis

        private Dal.Zensazo.tbMotivos_Dal tbMotivosDal;
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        private string con = "";

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbMotivos_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbMotivosDal = new Dal.Zensazo.tbMotivos_Dal(con);
        }

        /// <summary>
        /// Takes the connection string directly and skips the configuration lookup, but the query
        /// folder still comes from the current request.
        /// </summary>
        public tbMotivos_Logic(string con)
        {
            this.con = con;
            tbMotivosDal = new Dal.Zensazo.tbMotivos_Dal(con);
        }
        /// <summary>
        /// Metodo para devolver registos da BD
        /// </summary>
        /// <param name="inCodigo"></param>
        /// <param name="teDescricao"></param>
        /// <returns></returns>
        public List<tbMotivos_Model> DevolveRegistos(int inCodigo, string teDescricao)
        {
            string queryPath = pastaFicheirosSql + "tbMotivos.sql";
            return tbMotivosDal.DevolveRegistos(inCodigo, teDescricao, queryPath);
        }
    }
}
