/*
 * Stores messages between operators in tbWeb_Mensagens and reads them back through a caller-chosen
 * SQL file. Both readers build their parameters with the private Parametros, so the file always
 * receives the same five names. DevolveRegistos fills sender and addressee and leaves funcionario
 * 0. DevolveRegistosFuncionario does the opposite, and it also counts every match before fetching
 * one page.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWeb_Mensagens_Dal
    {
        private readonly string con;

        public tbWeb_Mensagens_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, sender 0, addressee 0 and a null read flag filter nothing.
        /// </summary>
        public List<tbWeb_Mensagens_Model> DevolveRegistos(int inCodigo, int opEnvio, int opDestino, bool? loLida, string ficheiroSql)
        {
            // This reader takes no page arguments, so it applies the same Paginacao(null, null) as
            // the count queries.
            return BaseDados.DevolveLista<tbWeb_Mensagens_Model>(con, BaseDados.LeSql(ficheiroSql),
                Parametros(inCodigo, opEnvio, opDestino, 0, loLida).Paginacao(null, null));
        }

        /// <summary>
        /// The messages addressed to the employee, one page; totalRegistos counts them all.
        /// </summary>
        public List<tbWeb_Mensagens_Model> DevolveRegistosFuncionario(int inCodigo, int funcionario, int? pagina, int? numeroRegistos, bool? loLida, out int totalRegistos, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            // Sender and addressee are passed as 0, so only the code, the employee and the read
            // flag narrow the list.
            var parametros = Parametros(inCodigo, 0, 0, funcionario, loLida);
            // totalRegistos is the raw row count, not a page count as in the other paginated
            // readers. The copied dictionary keeps the count's parameters apart from parametros.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            // Only this call gets the caller's page and size; the count above runs without them.
            return BaseDados.DevolveLista<tbWeb_Mensagens_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// Defining the parameter set in one place lets the SQL file reference every name,
        /// whichever reader calls it. A null loLida is passed on as null.
        /// </summary>
        private static Dictionary<string, object> Parametros(int inCodigo, int opEnvio, int opDestino, int funcionario, bool? loLida)
        {
            return BaseDados.Parametros(("inCodigo", inCodigo), ("opEnvio", opEnvio), ("opDestino", opDestino), ("funcionario", funcionario), ("loLida", loLida));
        }

        /// <summary>
        /// The new message's code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbWeb_Mensagens_Model modelo, out string saiMensagem)
        {
            // Sender, addressee, text, date and read flag all come from the model, and the new
            // inCodigo comes back through saiId.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Mensagens (byOperador_Envio, byOperador_Destino, teMensagem, dhData, loLida) " +
                "VALUES (@byOperador_Envio, @byOperador_Destino, @teMensagem, @dhData, @loLida)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaRegisto(tbWeb_Mensagens_Model modelo, out string saiMensagem)
        {
            // Rewrites the whole message, read flag included, so marking a message read means
            // sending every other field as well.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Mensagens SET byOperador_Envio = @byOperador_Envio, byOperador_Destino = @byOperador_Destino, teMensagem = @teMensagem, " +
                "dhData = @dhData, loLida = @loLida WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo), out saiMensagem, "Mensagem inexistente: " + modelo.inCodigo);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // Deletes by code alone; sender and addressee are not checked.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Mensagens WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "Mensagem inexistente: " + inCodigo);
        }
    }
}
