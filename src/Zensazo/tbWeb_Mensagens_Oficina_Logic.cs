/*
 * Forwards workshop-message reads and writes to a data-access object, adding the SQL file path to
 * reads; messages, ids and success flags come back from it unchanged. Reads filter by code,
 * client, document number and type, and read state. They are paged, and the page count is returned
 * through totalPaginas.
 */
using Dal.Zensazo;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbWeb_Mensagens_Oficina_Logic
    {
        private tbWeb_Mensagens_Oficina_Dal tbMensagensOficinaDal;
        /// <summary>
        /// Resolved at construction, so instances need an active HTTP request.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        string  con = "";
        public tbWeb_Mensagens_Oficina_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbMensagensOficinaDal = new tbWeb_Mensagens_Oficina_Dal(con);
        }

        public tbWeb_Mensagens_Oficina_Logic(string con)
        {
            this.con = con;
            tbMensagensOficinaDal = new tbWeb_Mensagens_Oficina_Dal(con);
        }

        public List<tbWeb_Mensagens_Oficina_Model> DevolveRegistos(int inCodigo, int inCliente, int inDocumento_Numero, string teDocumento_Tipo, bool? loLida, int? pagina, int? numeroRegistos, out int totalPaginas)
        {
            string sql = pastaFicheirosSql + "tbWeb_Mensagens_Oficina.sql";

            return tbMensagensOficinaDal.DevolveRegistos(inCodigo, inCliente, inDocumento_Numero, teDocumento_Tipo, loLida, pagina, numeroRegistos, out totalPaginas, sql);
        }

        public int AdicionaRegisto(tbWeb_Mensagens_Oficina_Model modelo, out string saiMensagem)
        {
            // Unlike the document and format logic, nothing is validated here; the model goes to
            // the data layer as given.
            return tbMensagensOficinaDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AtualizaRegisto(tbWeb_Mensagens_Oficina_Model modelo, out string saiMensagem)
        {
            return tbMensagensOficinaDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbMensagensOficinaDal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
