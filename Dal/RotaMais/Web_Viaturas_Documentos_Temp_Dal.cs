/*
 * Keeps temporary document rows for each operator in tbWeb_Viaturas_Documentos_Temp. Rows are read
 * through an SQL file, added with a creation time, and deleted one at a time by code.
 */
using System;
using System.Collections.Generic;
using Model.RotaMais;

namespace Dal.RotaMais
{
    public class Web_Viaturas_Documentos_Temp_Dal
    {
        private readonly string con;

        public Web_Viaturas_Documentos_Temp_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Zero, an empty type and DateTime.MinValue filter nothing; the date matches the day of creation.
        /// </summary>
        public List<Web_Viaturas_Documentos_Temp_Model> DevolveRegistos(int inCodigo, short byOperador, int inDocumento_Numero, string teDocumento_Tipo, DateTime dataCriacao, string ficheiroSql)
        {
            // DateTime.MinValue is sent as null, and a null type is sent as an empty string.
            return BaseDados.DevolveLista<Web_Viaturas_Documentos_Temp_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("byOperador", byOperador), ("inDocumento_Numero", inDocumento_Numero), ("teDocumento_Tipo", teDocumento_Tipo ?? ""),
                    ("dhCriacao", dataCriacao == DateTime.MinValue ? (object)null : dataCriacao)));
        }

        /// <summary>
        /// The new row's code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(Web_Viaturas_Documentos_Temp_Model model, out string saiMensagem)
        {
            // dhCriacao is taken from the model, so the caller sets the time that the date filter
            // later matches.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Viaturas_Documentos_Temp (byOperador, teDocumento_Tipo, inDocumento_Numero, dhCriacao) " +
                "VALUES (@byOperador, @teDocumento_Tipo, @inDocumento_Numero, @dhCriacao)", BaseDados.Parametros(model), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // Deletes by code only, unlike the read, which can also filter by operator, number,
            // type and date.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Viaturas_Documentos_Temp WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "O documento temporário não existe.");
        }
    }
}
