/*
 * Reads vehicle states by code and description through the data layer and a query file in the SQL
 * folder.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// Description: tbViaturas_Estados_Logic
    /// </summary>
    public class tbViaturas_Estados_Logic
    {
        private tbViaturas_Estados_Dal tbViaturas_EstadosDal = new tbViaturas_Estados_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        /// <summary>
        /// HttpContext.Current is read with no null check, so an instance can only be created
        /// during a web request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        public tbViaturas_Estados_Logic()
        {
        }

        public List<tbViaturas_Estados_Model> DevolveRegistos(int inCodigo, string teDescricao)
        {
            string caminhoSql = pastaFicheirosSql + "tbViaturas_Estados.sql";
            return tbViaturas_EstadosDal.DevolveRegistos(inCodigo, teDescricao, caminhoSql);
        }
    }
}
