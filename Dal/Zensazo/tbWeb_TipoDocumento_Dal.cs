/*
 * Lists, adds, changes and deletes document types in tbWeb_TipoDocumento, each a designation with
 * notes, keyed by inId. Lists run a caller-chosen SQL file without paging. Writes use fixed
 * statements fed from the model.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWeb_TipoDocumento_Dal
    {
        private readonly string con;

        public tbWeb_TipoDocumento_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 and an empty designation filter nothing.
        /// </summary>
        public List<tbWeb_TipoDocumento_Model> DevolveRegistos(int inId, string teDesignacao, string ficheiroSql)
        {
            // A null designation becomes '', so it means no filter, the same as an empty one.
            return BaseDados.DevolveLista<tbWeb_TipoDocumento_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inId", inId), ("teDesignacao", teDesignacao ?? "")));
        }

        /// <summary>
        /// The new type's id, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbWeb_TipoDocumento_Model modelo, out string saiMensagem)
        {
            // Unlike the document and format classes, saiMensagem is a plain out parameter here.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_TipoDocumento (teDesignacao, teObservacao) VALUES (@teDesignacao, @teObservacao)",
                BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaRegisto(tbWeb_TipoDocumento_Model modelo, out string saiMensagem)
        {
            // Designation and notes are both rewritten; inId only chooses the row.
            return BaseDados.Escreve(con, "UPDATE tbWeb_TipoDocumento SET teDesignacao = @teDesignacao, teObservacao = @teObservacao WHERE inId = @inId",
                BaseDados.Parametros(modelo), out saiMensagem, "Tipo de documento inexistente: " + modelo.inId);
        }

        public bool ApagaRegisto(int inId, out string saiMensagem)
        {
            // The id is repeated in the missing-row text.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_TipoDocumento WHERE inId = @inId", BaseDados.Parametros(("inId", inId)), out saiMensagem,
                "Tipo de documento inexistente: " + inId);
        }
    }
}
