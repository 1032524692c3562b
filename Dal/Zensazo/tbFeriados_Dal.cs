/*
 * Reads and writes holidays in tbFeriados. The two list methods share the private Devolve, which
 * sends all five filters every time, so each SQL file it runs must accept inCodigo,
 * dhData_Feriado, teDescricao, dataInicio and dataFim. The single-day lookup sends only
 * dhData_Feriado. Inserts, updates and deletes use inline SQL with parameters built from the model
 * or the code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbFeriados_Dal
    {
        private readonly string con;

        public tbFeriados_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, DateTime.MinValue and an empty description filter nothing; the description matches in part.
        /// </summary>
        public List<tbFeriados_Model> DevolveRegistos(int inCodigo, DateTime dhData_Feriado, string teDescricao, string ficheiroSql)
        {
            return Devolve(inCodigo, dhData_Feriado, teDescricao, DateTime.MinValue, DateTime.MinValue, ficheiroSql);
        }

        /// <summary>
        /// The holidays from dataInicio to dataFim, both days included.
        /// </summary>
        public List<tbFeriados_Model> DevolveRegistosIntervaloDatas(DateTime dataInicio, DateTime dataFim, string ficheiroSql)
        {
            // Code 0, no day and an empty description leave only the range as a filter, using the
            // same no-filter values that DevolveRegistos takes.
            return Devolve(0, DateTime.MinValue, "", dataInicio, dataFim, ficheiroSql);
        }

        /// <summary>
        /// The holiday on that day, or null.
        /// </summary>
        public tbFeriados_Model DevolveRegistoUnico(DateTime dhData_Feriado, string ficheiroSql)
        {
            // The day is sent as given, without the MinValue-to-null mapping that Devolve applies.
            // When several rows come back, FirstOrDefault keeps the first; when none come back it
            // gives null.
            return BaseDados.DevolveLista<tbFeriados_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("dhData_Feriado", dhData_Feriado))).FirstOrDefault();
        }

        /// <summary>
        /// DateTime.MinValue means no date and becomes a null parameter. For example,
        /// DevolveRegistos with code 0, MinValue and an empty description sends 0, null, an empty
        /// string, null and null.
        /// </summary>
        private List<tbFeriados_Model> Devolve(int inCodigo, DateTime dhData_Feriado, string teDescricao, DateTime dataInicio, DateTime dataFim, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbFeriados_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("dhData_Feriado", dhData_Feriado == DateTime.MinValue ? (object)null : dhData_Feriado), ("teDescricao", teDescricao ?? ""),
                    ("dataInicio", dataInicio == DateTime.MinValue ? (object)null : dataInicio), ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim)));
        }

        /// <summary>
        /// The new code, or 0 with the reason in saiMensagem (one holiday per day).
        /// </summary>
        public int AdicionaRegisto(tbFeriados_Model model, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbFeriados (dhData_Feriado, teDescricao) VALUES (@dhData_Feriado, @teDescricao)", BaseDados.Parametros(model),
                out int codigo, out saiMensagem);
            return codigo;
        }

        public bool AlteraRegisto(tbFeriados_Model model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbFeriados SET dhData_Feriado = @dhData_Feriado, teDescricao = @teDescricao WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(model), out saiMensagem, "O feriado " + model.inCodigo + " não existe.");
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbFeriados WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "O feriado " + inCodigo + " não existe.");
        }
    }
}
