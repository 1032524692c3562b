/*
 * Reads tbViaturas_Situacao records through tbViaturas_Situacao_Dal, filtered by id and
 * description with optional paging, using tbViaturas_Situacao.sql. The DAL comes from the
 * configuration record or from a given connection string, but the SQL folder always comes from the
 * current HTTP request.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbViaturas_Situacao_Logic
    {
        private tbViaturas_Situacao_Dal tbViaturasSituacaoDal;
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbViaturas_Situacao_Logic()
        {
            tbViaturasSituacaoDal = new tbViaturas_Situacao_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbViaturas_Situacao_Logic(string con)
        {
            tbViaturasSituacaoDal = new tbViaturas_Situacao_Dal(con);
        }

        public List<tbViaturas_Situacao_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos)
        {
            var caminhoFicheiro = pastaFicheirosSql + "tbViaturas_Situacao.sql";

            // Nullable paging values are passed to the DAL as they are, ahead of the SQL file
            // path.
            return tbViaturasSituacaoDal.DevolveRegistos(id, descricao, pagina, numeroRegistos, caminhoFicheiro);
        }
    }
}
