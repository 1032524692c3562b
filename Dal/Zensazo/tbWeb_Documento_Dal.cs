/*
 * Lists, adds, changes and deletes documents in tbWeb_Documento, each with a type, a format, a
 * designation, notes and a path. Lists run a caller-chosen SQL file without paging. Writes use
 * fixed statements fed from the model, and rows are keyed by inId.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWeb_Documento_Dal
    {
        private readonly string con;

        public tbWeb_Documento_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 and an empty designation filter nothing.
        /// </summary>
        public List<tbWeb_Documento_Model> DevolveRegistos(int inId, string teDesignacao, string ficheiroSql)
        {
            // inId and teDesignacao are the parameter names the file must use. A null designation
            // becomes ''.
            return BaseDados.DevolveLista<tbWeb_Documento_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inId", inId), ("teDesignacao", teDesignacao ?? "")));
        }

        /// <summary>
        /// The new document's id, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbWeb_Documento_Model modelo, ref string saiMensagem)
        {
            // saiMensagem is a ref parameter here but is passed on as out, so whatever the caller
            // put in it is overwritten.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Documento (inTipoDocumento, inFormatoDocumento, teDesignacao, teObservacao, teCaminho) " +
                "VALUES (@inTipoDocumento, @inFormatoDocumneto, @teDesignacao, @teObservacao, @teCaminho)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaRegisto(tbWeb_Documento_Model modelo, out string saiMensagem)
        {
            // Every column but inId is rewritten from modelo in one statement; inId only selects
            // the row.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Documento SET inTipoDocumento = @inTipoDocumento, inFormatoDocumento = @inFormatoDocumneto, " +
                "teDesignacao = @teDesignacao, teObservacao = @teObservacao, teCaminho = @teCaminho WHERE inId = @inId", BaseDados.Parametros(modelo), out saiMensagem,
                "Documento inexistente: " + modelo.inId);
        }

        public bool ApagaRegisto(int inId, out string saiMensagem)
        {
            // Only the row with this inId is removed, and the id is repeated in the missing-row
            // text.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Documento WHERE inId = @inId", BaseDados.Parametros(("inId", inId)), out saiMensagem,
                "Documento inexistente: " + inId);
        }
    }
}
