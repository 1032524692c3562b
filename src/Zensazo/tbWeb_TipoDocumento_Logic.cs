/*
 * Manages document-type records: new ones need a non-blank designation and observation, and every
 * other call goes straight to the data-access object. The document logic calls DevolveRegistos
 * with an id to confirm a type exists before adding a document.
 */
using Dal.Zensazo;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbWeb_TipoDocumento_Logic
    {
        private tbWeb_TipoDocumento_Dal tbTipoDocumentosDal;
        /// <summary>
        /// Resolved at construction, so instances, including those the document logic creates, need
        /// an active HTTP request.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        string  con = "";
        public tbWeb_TipoDocumento_Logic()
        {
           con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbTipoDocumentosDal = new tbWeb_TipoDocumento_Dal(con);
        }

        public tbWeb_TipoDocumento_Logic(string con)
        {
            this.con = con;
            tbTipoDocumentosDal = new tbWeb_TipoDocumento_Dal(con);
        }

        public List<tbWeb_TipoDocumento_Model> DevolveRegistos(int inId, string teDesignacao)
        {
            string sql = pastaFicheirosSql + "tbWeb_TipoDocumento.sql";

            return tbTipoDocumentosDal.DevolveRegistos(inId, teDesignacao, sql);
        }

        public int AdicionaRegisto(tbWeb_TipoDocumento_Model modelo, out string saiMensagem)

        {
            // Whitespace-only values count as blank, so "  " fails just as null does; the first
            // failing check sets the message and returns 0.
            if (string.IsNullOrWhiteSpace(modelo.teDesignacao))
            {
                saiMensagem = "Designação Incorreta";
                return 0;
            }

            if (string.IsNullOrWhiteSpace(modelo.teObservacao))
            {
                saiMensagem = "Observação Incorreta";
                return 0;
            }

            // Unlike the format and document logic, the message here is an out parameter filled
            // entirely by the data layer.
            return tbTipoDocumentosDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AtualizaRegisto(tbWeb_TipoDocumento_Model modelo, out string saiMensagem)
        {
            return tbTipoDocumentosDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inId, out string saiM)
        {
            return tbTipoDocumentosDal.ApagaRegisto(inId, out saiM);
        }
    }
}
