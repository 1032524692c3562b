/*
 * Reads and writes rappels in tbRapel, building the insert and update column lists from the
 * model's public properties. Update and delete share the private Executa, which sends every model
 * property as a parameter and names the missing code in its message. The insert returns both a
 * success flag and the new code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbRapel_Dal
    {
        private readonly string con;

        private static readonly string[] Colunas = typeof(tbRapel_Model).GetProperties().Select(p => p.Name).Where(n => n != "inCodigo").ToArray();

        public tbRapel_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Rappels that overlap the period; an entity also brings the rappels of no entity (by category).
        /// Code 0, empty texts and DateTime.MinValue filter nothing.
        /// </summary>
        public List<tbRapel_Model> DevolveRegisto(int inCodigo, string teEntidadeTipo, int inEntidade, string teCategoria, DateTime dataInicio, DateTime dataFim, string ficheiroSql)
        {
            // Both dates map DateTime.MinValue to null, and null texts are sent as empty strings.
            return BaseDados.DevolveLista<tbRapel_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teEntidadeTipo", teEntidadeTipo ?? ""), ("inEntidade", inEntidade), ("teCategoria", teCategoria ?? ""),
                    ("dataInicio", dataInicio == DateTime.MinValue ? (object)null : dataInicio), ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim)));
        }

        public bool AdicionaRegisto(tbRapel_Model modelo, out string saiMensagem, out int saiId)
        {
            return BaseDados.EscreveNovo(con, "INSERT INTO tbRapel (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")", BaseDados.Parametros(modelo),
                out saiId, out saiMensagem);
        }

        public bool AlteraRegisto(tbRapel_Model modelo, out string saiMensagem)
        {
            return Executa("UPDATE tbRapel SET " + string.Join(", ", Colunas.Select(c => c + " = @" + c)) + " WHERE inCodigo = @inCodigo", modelo, out saiMensagem);
        }

        public bool ApagaRegisto(tbRapel_Model modelo, out string saiMensagem)
        {
            return Executa("DELETE FROM tbRapel WHERE inCodigo = @inCodigo", modelo, out saiMensagem);
        }

        private bool Executa(string sql, tbRapel_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, sql, BaseDados.Parametros(modelo), out saiMensagem, "Rapel inexistente: " + modelo.inCodigo);
        }
    }
}
