/*
 * Looks up, adds and deletes movement records through tbConMovimentos_Dal, each method forwarding
 * its arguments directly.
 */
using System.Collections.Generic;
using Dal.Gestoc;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbConMovimentos_Logic
    {
        private tbConMovimentos_Dal tbConMovimentosDal;
        /// <summary>
        /// HttpContext.Current must be set when the instance is built, or this initializer throws a
        /// NullReferenceException, so the class can only be created during a web request.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/"); 

        private string con = "";

        /// <summary>
        /// Takes the connection string from the Global_ConnectionGestoc configuration entry.
        /// </summary>
        public tbConMovimentos_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbConMovimentosDal = new tbConMovimentos_Dal(con);
        }

        public tbConMovimentos_Logic(string con)
        {
            this.con = con;
            tbConMovimentosDal = new tbConMovimentos_Dal(con);
        }

        /// <summary>
        /// Forwards the four filters with the path of tbConMovimentos.sql.
        /// </summary>
        public List<tbConMovimentos_Model> DevolveRegistos(string teMovTipo, int inMovNumero, int inDocNumero, string teDocTipo)
        {
            var ficheiroSql = pastaFicheirosSql + "tbConMovimentos.sql";
            return tbConMovimentosDal.DevolveRegistos(teMovTipo, inMovNumero, inDocNumero, teDocTipo, ficheiroSql);
        }

        public bool AdicionaRegisto(tbConMovimentos_Model modelo, out string saiMensagem)
        {
            return tbConMovimentosDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(tbConMovimentos_Model modelo, out string saiMensagem)
        {
            return tbConMovimentosDal.ApagaRegisto(modelo, out saiMensagem);
        }
    }
}
