/*
 * Writes and reads the change history of articles. AdiconarRegisto appends one row per event, with
 * the result text, user and date taken from the model. DevolveHistorico returns the rows of one
 * article. Both pass the connection string given to the constructor on to BaseDados.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebS_ArtigosHistorico_Dal
    {
        private readonly string con;

        public tbWebS_ArtigosHistorico_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The message from BaseDados is copied into the ref parameter on success as well, so any
        /// text the caller held there before is replaced.
        /// </summary>
        public bool AdiconarRegisto(tbWebS_ArtigosHistorico_Model model, ref string saiMensagem)
        {
            bool resultado = BaseDados.Escreve(con, "INSERT INTO tbWebS_ArtigosHistorico (inArtigo, teResultado, teUtilizador, dhData) " +
                "VALUES (@inArtigo, @teResultado, @teUtilizador, @dhData)", BaseDados.Parametros(model), out string mensagem);
            saiMensagem = mensagem;
            return resultado;
        }

        /// <summary>
        /// The article's history, newest first.
        /// </summary>
        public List<tbWebS_ArtigosHistorico_Model> DevolveHistorico(int inArtigo)
        {
            // inCodigo DESC orders rows that share one dhData, so their order stays the same
            // between calls. inCodigo is only used for sorting and is not read into the result.
            return BaseDados.DevolveLista<tbWebS_ArtigosHistorico_Model>(con, "SELECT inArtigo, teResultado, teUtilizador, dhData FROM tbWebS_ArtigosHistorico " +
                "WHERE inArtigo = @inArtigo ORDER BY dhData DESC, inCodigo DESC", BaseDados.Parametros(("inArtigo", inArtigo)));
        }
    }
}
