/*
 * Reads, creates, renames and deletes employee groups; reading runs a SQL file, while the writes
 * are inline statements bound from the model or from the code.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbFuncionarios_Grupos_Dal
    {
        private readonly string con;

        public tbFuncionarios_Grupos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and an empty description filter nothing; the description matches in part.
        /// </summary>
        public List<tbFuncionarios_Grupos_Model> DevolveRegistos(int inCodigo, string teDescricao, string ficheiroSql)
        {
            // A null description is sent as an empty text, the value that filters nothing.
            return BaseDados.DevolveLista<tbFuncionarios_Grupos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? "")));
        }

        /// <summary>
        /// The new code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int AdicionaRegisto(tbFuncionarios_Grupos_Model model, out string saiMensagem)
        {
            // Only the code is kept from EscreveNovo and its bool result is dropped, so callers
            // judge success by the returned code.
            BaseDados.EscreveNovo(con, "INSERT INTO tbFuncionarios_Grupos (teDescricao) VALUES (@teDescricao)", BaseDados.Parametros(model), out int codigo, out saiMensagem);
            return codigo;
        }

        public bool AlteraRegisto(tbFuncionarios_Grupos_Model model, out string saiMensagem)
        {
            // Only teDescricao changes; the row is found by model.inCodigo, and the last argument
            // is a message built from that same code at call time.
            return BaseDados.Escreve(con, "UPDATE tbFuncionarios_Grupos SET teDescricao = @teDescricao WHERE inCodigo = @inCodigo", BaseDados.Parametros(model),
                out saiMensagem, "O grupo " + model.inCodigo + " não existe.");
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbFuncionarios_Grupos WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)),
                out saiMensagem, "O grupo " + inCodigo + " não existe.");
        }
    }
}
