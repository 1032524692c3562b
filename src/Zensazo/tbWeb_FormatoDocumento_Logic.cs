/*
 * Manages document-format records, validating new ones before insert and forwarding reads, updates
 * and deletes to the data-access object. The document logic calls DevolveRegistos here with an id
 * to confirm a format exists before it stores a document.
 */
using Dal.Zensazo;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbWeb_FormatoDocumento_Logic
    {
        private tbWeb_FormatoDocumento_Dal tbFormatoDocumentosDal;
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        string  con = "";
        public tbWeb_FormatoDocumento_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbFormatoDocumentosDal = new tbWeb_FormatoDocumento_Dal(con);
        }

        public tbWeb_FormatoDocumento_Logic(string con)
        {
            this.con = con;
            tbFormatoDocumentosDal = new tbWeb_FormatoDocumento_Dal(con);
        }

        public List<tbWeb_FormatoDocumento_Model> DevolveRegistos(int inId, string teDesignacao, string teFormato)
        {
            string sql = pastaFicheirosSql + "tbWeb_FormatoDocumento.sql";

            return tbFormatoDocumentosDal.DevolveRegistos(inId, teDesignacao, teFormato, sql);
        }

        public int AdicionaRegisto(tbWeb_FormatoDocumento_Model modelo, out string saiMensagem)
        {
            // Validation stops at the first failure and returns 0 with that message; only a model
            // that passes all four checks reaches the database.
            if (string.IsNullOrWhiteSpace(modelo.teDesignacao))
            {
                saiMensagem = "Designação Incorreta";
                return 0;
            }

            if (string.IsNullOrWhiteSpace(modelo.teFormato))
            {
                saiMensagem = "Formato Incorreto";
                return 0;
            }

            // Runs after the blank check, so teFormato cannot be null here; ".pdf" passes, while
            // "pdf" is rejected with the message below.
            if (!modelo.teFormato.StartsWith("."))
            {
                saiMensagem = "O formato deve começar com o caracter '.'";
                return 0;
            }

            if (string.IsNullOrWhiteSpace(modelo.teObservacao))
            {
                saiMensagem = "Observação Incorreta";
                return 0;
            }

            // An out parameter must be assigned before it is passed by ref, so the data layer
            // starts from an empty message.
            saiMensagem = string.Empty;
            return tbFormatoDocumentosDal.AdicionaRegisto(modelo, ref saiMensagem);
        }

        public bool AtualizaRegisto(tbWeb_FormatoDocumento_Model modelo, out string saiMensagem)
        {
            return tbFormatoDocumentosDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inId, out string saiM)
        {
            return tbFormatoDocumentosDal.ApagaRegisto(inId, out saiM);
        }
    }
}
