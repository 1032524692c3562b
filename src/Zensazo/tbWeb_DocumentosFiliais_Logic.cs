/*
 * Reads, adds and deletes records identified by branch, warehouse and document type string. Each
 * call is forwarded to a data-access object bound to one connection string, and its result and
 * message are returned as they come.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbWeb_DocumentosFiliais_Logic
    {
        private tbWeb_DocumentosFiliais_Dal tbWebDocumentosFiliaisDal;

        /// <summary>
        /// Resolved at construction through HttpContext.Current, so instances can only be created
        /// inside an active HTTP request.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

       string  con = "";
        public tbWeb_DocumentosFiliais_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbWebDocumentosFiliaisDal = new tbWeb_DocumentosFiliais_Dal(con);
        }

        public tbWeb_DocumentosFiliais_Logic(string con)
        {
            this.con = con;
            tbWebDocumentosFiliaisDal = new tbWeb_DocumentosFiliais_Dal(con);
        }

        public List<tbWeb_DocumentosFiliais_Model> DevolveRegistos(int inFilial, int inArmazem, string teDocumento_Tipo)
        {
            string sql = pastaFicheirosSql + "tbWeb_DocumentosFiliais.sql";

            // The same three values that identify a record for ApagaRegisto serve here as read
            // filters, passed with the SQL file path.
            return tbWebDocumentosFiliaisDal.DevolveRegistos(inFilial, inArmazem, teDocumento_Tipo, sql);
        }

        public bool AdicionaRegisto(tbWeb_DocumentosFiliais_Model modelo, out string saiMensagem)
        {
            return tbWebDocumentosFiliaisDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inFilial, int inArmazem, string teDocumento_Tipo, out string saiM)
        {
            return tbWebDocumentosFiliaisDal.ApagaRegisto(inFilial, inArmazem, teDocumento_Tipo, out saiM);
        }
    }

}
