/*
 * Keeps the SMS proposal texts of tbViaturas_Propostas_SMS, each tied to a reason code inMotivo.
 * Reading goes through a caller-chosen SQL file with optional paging. The write methods hand the
 * database's message back through saiMensagem.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Propostas_SMS_Dal
    {
        private readonly string con;

        public tbViaturas_Propostas_SMS_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 and reason 0 filter nothing.
        /// </summary>
        public List<tbViaturas_Propostas_SMS_Model> DevolveRegistos(int id, int inMotivo, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            // id and inMotivo are the parameter names the SQL file must use, and the paging values
            // are added to the same set.
            return BaseDados.DevolveLista<tbViaturas_Propostas_SMS_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("inMotivo", inMotivo)).Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new inCodigo, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbViaturas_Propostas_SMS_Model modelo, out string saiMensagem)
        {
            // The bool from EscreveNovo is dropped, so callers tell success from a non-zero
            // result.
            BaseDados.EscreveNovo(con, "INSERT INTO tbViaturas_Propostas_SMS (inMotivo, teMensagem) VALUES (@inMotivo, @teMensagem)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AlteraRegisto(tbViaturas_Propostas_SMS_Model modelo, out string saiMensagem)
        {
            // Only inMotivo and teMensagem change; modelo.inCodigo picks the row.
            return BaseDados.Escreve(con, "UPDATE tbViaturas_Propostas_SMS SET inMotivo = @inMotivo, teMensagem = @teMensagem WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo), out saiMensagem,
                "Registo inexistente: " + modelo.inCodigo);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // Only this table is touched; the outcome and any message come back from Escreve.
            return BaseDados.Escreve(con, "DELETE FROM tbViaturas_Propostas_SMS WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "Registo inexistente: " + inCodigo);
        }
    }
}
