/*
 * Stores document records only after checking them against the format and type lookups and the
 * required text fields; reads, updates and deletes go straight to the data-access object. Adding
 * builds format and type logic objects over this instance's connection string, so the lookups
 * query the same database that receives the insert.
 */
using Dal.Zensazo;
using Model.Zensazo;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.Zensazo
{
    public class tbWeb_Documento_Logic
    {
        private tbWeb_Documento_Dal tbDocumentosDal;
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        string  con = "";
        public tbWeb_Documento_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbDocumentosDal = new tbWeb_Documento_Dal(con);
        }

        public tbWeb_Documento_Logic(string con)
        {
            this.con = con;
            tbDocumentosDal = new tbWeb_Documento_Dal(con);
        }

        public List<tbWeb_Documento_Model> DevolveRegistos(int inId, string teDesignacao)
        {
            string sql = pastaFicheirosSql + "tbWeb_Documento.sql";

            return tbDocumentosDal.DevolveRegistos(inId, teDesignacao, sql);
        }

        public int AdicionaRegisto(tbWeb_Documento_Model modelo, out string saiMensagem)
        {
            // Built with this instance's connection string rather than the configured one; like
            // this class, it can only be constructed during a live HTTP request.
            tbWeb_FormatoDocumento_Logic logicFormatoDocumento = new tbWeb_FormatoDocumento_Logic(con);

            // Filters by id alone, since empty strings go in for the name and extension filters;
            // an empty list means no format has that id.
            var formatosDocumento = logicFormatoDocumento.DevolveRegistos(modelo.inFormatoDocumneto, string.Empty, string.Empty);

            // The checks run in a fixed order and stop at the first failure, returning 0 with that
            // check's message, so later checks never run.
            if (!formatosDocumento.Any())
            {
                saiMensagem = "Formato inválido";
                return 0;
            }

            tbWeb_TipoDocumento_Logic logicTiposDocumento = new tbWeb_TipoDocumento_Logic(con);

            var tipoDoc = logicTiposDocumento.DevolveRegistos(modelo.inTipoDocumento, string.Empty);

            if (!tipoDoc.Any())
            {
                saiMensagem = "Tipo documento inválido";
                return 0;
            }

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

            if (string.IsNullOrWhiteSpace(modelo.teCaminho))
            {
                saiMensagem = "Escolha um Ficheiro";
                return 0;
            }

            // An out parameter must be assigned before it is passed by ref, so the data layer
            // starts from an empty message and may replace it.
            saiMensagem = string.Empty;
            return tbDocumentosDal.AdicionaRegisto(modelo, ref saiMensagem);
        }

        public bool AtualizaRegisto(tbWeb_Documento_Model modelo, out string saiMensagem)
        {
            return tbDocumentosDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inId, out string saiM)
        {
            return tbDocumentosDal.ApagaRegisto(inId, out saiM);
        }
    }
}
