/*
 * Keeps the list of proposal states, each a description with an loInterno flag. It offers a
 * filtered read from an SQL file, an insert that returns the new code, and an update and a delete
 * keyed on inCodigo. Each method passes the connection string given to the constructor together
 * with one statement.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViatura_Propostas_Estados_Dal
    {
        private readonly string con;

        public tbViatura_Propostas_Estados_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and a null loInterno filter nothing.
        /// </summary>
        public List<tbViatura_Propostas_Estados_Model> DevolveRegistos(int inCodigo, bool? loInterno, string ficheiroSql)
        {
            // loInterno goes through unchanged, so null reaches the query as null rather than as
            // false.
            return BaseDados.DevolveLista<tbViatura_Propostas_Estados_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("loInterno", loInterno)));
        }

        /// <summary>
        /// The new inCodigo, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbViatura_Propostas_Estados_Model modelo, out string saiMensagem)
        {
            // inCodigo is not inserted. The new code comes back through saiId, and the bool result
            // of EscreveNovo is dropped.
            BaseDados.EscreveNovo(con, "INSERT INTO tbViatura_Propostas_Estados (teDescricao, loInterno) VALUES (@teDescricao, @loInterno)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AlteraRegisto(tbViatura_Propostas_Estados_Model modelo, out string saiMensagem)
        {
            // Both editable columns are rewritten from the model, and the row is found by the
            // model's inCodigo.
            return BaseDados.Escreve(con, "UPDATE tbViatura_Propostas_Estados SET teDescricao = @teDescricao, loInterno = @loInterno WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo), out saiMensagem,
                "Registo inexistente: " + modelo.inCodigo);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // Takes a bare code rather than a model, unlike AlteraRegisto.
            return BaseDados.Escreve(con, "DELETE FROM tbViatura_Propostas_Estados WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "Registo inexistente: " + inCodigo);
        }
    }
}
