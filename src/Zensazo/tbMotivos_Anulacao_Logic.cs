using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for cancellation reasons; it only builds the query file path and hands the
    /// call to the data layer.
    /// </summary>
    public class tbMotivos_Anulacao_Logic
    {
        #region Variaveis

        private Dal.Zensazo.tbMotivos_Anulacao_Dal tbMotivosAnulacaoDal;
        /// <summary>
        /// Field initialisers run before the constructor body, so this needs a live HttpContext
        /// even when the connection string is passed in.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        private string con = "";

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbMotivos_Anulacao_Logic()
        {
            // The connection string is read from configuration on every construction.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbMotivosAnulacaoDal = new Dal.Zensazo.tbMotivos_Anulacao_Dal(con);
        }

        public tbMotivos_Anulacao_Logic(string con)
        {
            this.con = con;
            tbMotivosAnulacaoDal = new Dal.Zensazo.tbMotivos_Anulacao_Dal(con);
        }
        /// <summary>
        /// Metodod para devolver registos da BD
        /// </summary>
        /// <param name="inCodigo"></param>
        /// <param name="teDescricao"></param>
        /// <returns></returns>
        public List<Model.Zensazo.tbMotivos_Anulacao_Model> DevolveRegistos(int inCodigo, string teDescricao)
        {
            // The SQL file name must match a file in the Querys/Zensazo folder or the data layer
            // cannot load the query.
            string queryPath = pastaFicheirosSql + "tbMotivos_Anulacao.sql";
            return tbMotivosAnulacaoDal.DevolveRegistos(inCodigo, teDescricao, queryPath);
        }
    }
}
