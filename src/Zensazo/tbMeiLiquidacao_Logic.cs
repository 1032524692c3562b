/*
 * Lists tbMeiLiquidacao records by byCodigo, with optional loFinanceira and loWeb_Ativo filters.
 * The query goes through a tbMeiLiquidacao_Dal bound to the configured or supplied connection
 * value and is given the tbMeiLiquidacao.sql path.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbMeiLiquidacao_Logic
    {
        /// <summary>
        /// This is initialized before the constructor bodies, so a current HTTP request is needed
        /// in both cases.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        private 
            tbMeiLiquidacao_Dal tbMeiLiquidacaoDal;
        private string con = "";

        public tbMeiLiquidacao_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbMeiLiquidacaoDal = new tbMeiLiquidacao_Dal(con);
        }

        public tbMeiLiquidacao_Logic(string con)
        {
            this.con = con;
            tbMeiLiquidacaoDal = new tbMeiLiquidacao_Dal(con);
        }

        /// <summary>
        /// Callers may omit both flags, in which case they reach the DAL as null.
        /// </summary>
        public List<tbMeiLiquidacao_Model> DevolveRegistos(short byCodigo, bool? loFinanceira = null, bool? loWeb_Ativo = null)
        {
            string fich = pastaFicheirosSql + "tbMeiLiquidacao.sql";
            return tbMeiLiquidacaoDal.DevolveRegistos(byCodigo, loFinanceira, loWeb_Ativo, fich);
        }
    }
}
