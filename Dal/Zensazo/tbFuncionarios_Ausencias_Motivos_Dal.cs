/*
 * Reads and writes absence reasons in tbFuncionarios_Ausencias_Motivos, whose only written column
 * is teDescricao. The read runs a caller-named SQL file with inCodigo. The other three methods use
 * inline SQL through BaseDados: the insert returns the new code, and the update and delete pass a
 * message that names the code.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbFuncionarios_Ausencias_Motivos_Dal
    {
        private readonly string con;

        public tbFuncionarios_Ausencias_Motivos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 brings every row.
        /// </summary>
        public List<tbFuncionarios_Ausencias_Motivos_Model> DevolveRegistos(int inCodigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbFuncionarios_Ausencias_Motivos_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inCodigo", inCodigo)));
        }

        /// <summary>
        /// The new code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int AdicionaRegisto(tbFuncionarios_Ausencias_Motivos_Model model, out string saiMensagem)
        {
            // The result of EscreveNovo is discarded, so the caller learns the outcome only
            // through codigo and saiMensagem.
            BaseDados.EscreveNovo(con, "INSERT INTO tbFuncionarios_Ausencias_Motivos (teDescricao) VALUES (@teDescricao)", BaseDados.Parametros(model), out int codigo, out saiMensagem);
            return codigo;
        }

        public bool AlteraRegisto(tbFuncionarios_Ausencias_Motivos_Model model, out string saiMensagem)
        {
            // The last argument names model.inCodigo, so the message carries the code the update
            // looked for.
            return BaseDados.Escreve(con, "UPDATE tbFuncionarios_Ausencias_Motivos SET teDescricao = @teDescricao WHERE inCodigo = @inCodigo", BaseDados.Parametros(model), out saiMensagem,
                "O motivo de ausência " + model.inCodigo + " não existe.");
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbFuncionarios_Ausencias_Motivos WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "O motivo de ausência " + inCodigo + " não existe.");
        }
    }
}
