/*
 * Reads and appends the history of state changes of vehicle proposals. Each row records document
 * type, document number, state, date and operator. Rows are only read and inserted here, never
 * changed or removed.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViatura_Propostas_Estados_Historico_Dal
    {
        private readonly string con;

        public tbViatura_Propostas_Estados_Historico_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// inCodigo is the proposal's number; 0, an empty type and state 0 filter nothing.
        /// </summary>
        public List<tbViatura_Propostas_Estados_Historico_Model> DevolveRegistos(int inCodigo, string teDocumento_Tipo, int inEstado, string ficheiroSql)
        {
            // A null type is sent as an empty string, so it behaves like the empty type.
            return BaseDados.DevolveLista<tbViatura_Propostas_Estados_Historico_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDocumento_Tipo", teDocumento_Tipo ?? ""), ("inEstado", inEstado)));
        }

        public bool NovaViatura_Propostas_Estados_Historico(tbViatura_Propostas_Estados_Historico_Model modelo, out string saiMensagem)
        {
            // Uses Escreve rather than EscreveNovo, so only success and the message come back, not
            // the new row's id.
            return BaseDados.Escreve(con, "INSERT INTO tbViatura_Propostas_Estados_Historico (teDocumento_Tipo, inDocumento_Numero, inEstado, dhData, byOperador) " +
                "VALUES (@teDocumento_Tipo, @inDocumento_Numero, @inEstado, @dhData, @byOperador)", BaseDados.Parametros(modelo), out saiMensagem);
        }
    }
}
