/*
 * Lists, adds, changes and deletes document formats in tbWeb_FormatoDocumento, keyed by inId. The
 * list reads a caller-chosen SQL file. Writes use fixed statements whose values come from the
 * model.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWeb_FormatoDocumento_Dal
    {
        private readonly string con;

        public tbWeb_FormatoDocumento_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0, an empty designation and an empty format filter nothing.
        /// </summary>
        public List<tbWeb_FormatoDocumento_Model> DevolveRegistos(int inId, string teDesignacao, string teFormato, string ficheiroSql)
        {
            // A null designation or format becomes '' so it drops into the no-filter case.
            return BaseDados.DevolveLista<tbWeb_FormatoDocumento_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inId", inId), ("teDesignacao", teDesignacao ?? ""), ("teFormato", teFormato ?? "")));
        }

        /// <summary>
        /// The new format's id, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbWeb_FormatoDocumento_Model modelo, ref string saiMensagem)
        {
            // saiMensagem is ref but is written as out, so the caller's earlier value does not
            // survive.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_FormatoDocumento (teDesignacao, teFormato, teObservacao) VALUES (@teDesignacao, @teFormato, @teObservacao)",
                BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaRegisto(tbWeb_FormatoDocumento_Model modelo, out string saiMensagem)
        {
            // Designation, format text and notes are all rewritten; inId only selects the row.
            return BaseDados.Escreve(con, "UPDATE tbWeb_FormatoDocumento SET teDesignacao = @teDesignacao, teFormato = @teFormato, teObservacao = @teObservacao WHERE inId = @inId",
                BaseDados.Parametros(modelo), out saiMensagem, "Formato inexistente: " + modelo.inId);
        }

        public bool ApagaRegisto(int inId, out string saiMensagem)
        {
            // Only the row with this inId is removed, and the message text names that id.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_FormatoDocumento WHERE inId = @inId", BaseDados.Parametros(("inId", inId)), out saiMensagem,
                "Formato inexistente: " + inId);
        }
    }
}
