/*
 * Forwards message reads and writes to a data-access object, adding the SQL file path to reads.
 * Both read methods pass the same SQL file and differ only in their filters; the per-employee read
 * also takes paging values and returns a count.
 */
using Dal.Zensazo;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbWeb_Mensagens_Logic
    {
        private tbWeb_Mensagens_Dal tbMensagensDal;
        /// <summary>
        /// Resolved at construction, so instances need an active HTTP request.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        string  con = "";
        public tbWeb_Mensagens_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbMensagensDal = new tbWeb_Mensagens_Dal(con);
        }

        public tbWeb_Mensagens_Logic(string con)
        {
            this.con = con;
            tbMensagensDal = new tbWeb_Mensagens_Dal(con);
        }

        public List<tbWeb_Mensagens_Model> DevolveRegistos(int inCodigo, int opEnvio, int opDestino, bool? loLida)
        {
            string sql = pastaFicheirosSql + "tbWeb_Mensagens.sql";

            // Unlike DevolveRegistosFuncionario, this read takes no paging values and returns no
            // count.
            return tbMensagensDal.DevolveRegistos(inCodigo, opEnvio, opDestino, loLida, sql);
        }

        public List<tbWeb_Mensagens_Model> DevolveRegistosFuncionario(int inCodigo, int funcionario, int? pagina, int? numeroRegistos, bool? loLida, out int totalRegistos)
        {
            string sql = pastaFicheirosSql + "tbWeb_Mensagens.sql";

            // The count comes back through totalRegistos, named differently from the totalPaginas
            // of the other paged reads in this layer; the data layer sets its value.
            return tbMensagensDal.DevolveRegistosFuncionario(inCodigo, funcionario, pagina, numeroRegistos, loLida, out totalRegistos, sql);
        }

        public int AdicionaRegisto(tbWeb_Mensagens_Model modelo, out string saiMensagem)
        {
            return tbMensagensDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AtualizaRegisto(tbWeb_Mensagens_Model modelo, out string saiMensagem)
        {
            return tbMensagensDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbMensagensDal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
