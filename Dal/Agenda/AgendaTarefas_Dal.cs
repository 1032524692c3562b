/*
 * Reads agenda tasks and occupancy figures for a branch. Each query text is loaded from a
 * caller-named .sql file and run through BaseDados with @name parameters. Filters meant to select
 * everything are sent as zero, empty text or null so the SQL can test for them. Lists travel as
 * one comma-joined string built by Lista; the occupancy methods first split a ';' or ',' separated
 * text into such a list. The connection string, set once by the constructor, is the only state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Agenda;

namespace Dal.Agenda
{
    public class AgendaTarefas_Dal
    {
        private readonly string con;

        public AgendaTarefas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Drops null, empty and blank items and trims the rest before joining them with commas; a
        /// null input gives "". Example: { " OR ", "", "FT" } becomes "OR,FT".
        /// </summary>
        private static string Lista(IEnumerable<string> valores)
        {
            return string.Join(",", (valores ?? new List<string>()).Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));
        }

        /// <summary>
        /// Zeros, empty texts and lists and DateTime.MinValue filter nothing; the dates keep the tasks that overlap them.
        /// </summary>
        public List<AgendaTarefa_Model> DevolveRegistos(int inCodigo, int inFuncionario, List<string> teDocumento_Tipo, int inDocumento_Numero,
            DateTime dhData_Inicio, DateTime dhData_Fim, string teDescricao, string matricula, int inGrupo, bool excluiDocumentosFechados,
            List<string> fechosTipoExcluir, int filial, string ficheiroSql)
        {
            // DateTime.MinValue becomes null, which Comando sends as DBNull, so the query sees SQL
            // NULL rather than year 1. The other dates keep their time of day, unlike the day
            // parameters below.
            return BaseDados.DevolveLista<AgendaTarefa_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inFuncionario", inFuncionario), ("tiposDocumento", Lista(teDocumento_Tipo)),
                    ("inDocumento_Numero", inDocumento_Numero), ("dhData_Inicio", dhData_Inicio == DateTime.MinValue ? (object)null : dhData_Inicio),
                    ("dhData_Fim", dhData_Fim == DateTime.MinValue ? (object)null : dhData_Fim), ("teDescricao", teDescricao ?? ""),
                    ("teMatricula", matricula ?? ""), ("inGrupo", inGrupo), ("excluiFechados", excluiDocumentosFechados),
                    ("fechosTipo", Lista(fechosTipoExcluir)), ("byFilial", filial)));
        }

        /// <summary>
        /// The minutes taken by tasks inside the day's working hours and the minutes the branch's employees have in them.
        /// </summary>
        public AgendaResumoOcupacoes_Model DevolveResumoOcupacoes(DateTime dia, DateTime inicio, DateTime fim, int filial, string fechoTipoEsconder,
            string ficheiroSql)
        {
            // Only the first row is used. With no row, FirstOrDefault gives null and a blank model
            // dated on the day is returned, so this method never returns null.
            return BaseDados.DevolveLista<AgendaResumoOcupacoes_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("dia", dia.Date), ("inicio", inicio), ("fim", fim), ("byFilial", filial),
                    ("fechosTipo", Lista((fechoTipoEsconder ?? "").Split(';', ','))))).FirstOrDefault() ?? new AgendaResumoOcupacoes_Model { Dia = dia.Date };
        }

        public List<AgendaTaxaOcupacaoFuncionario_Model> DevolveTaxaFuncionarios(DateTime dia, DateTime inicio, DateTime fim, int inGrupo, int filial,
            string fechoTipoEsconder, string ficheiroSql)
        {
            return BaseDados.DevolveLista<AgendaTaxaOcupacaoFuncionario_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("dia", dia.Date), ("inicio", inicio), ("fim", fim), ("inGrupo", inGrupo), ("byFilial", filial),
                    ("fechosTipo", Lista((fechoTipoEsconder ?? "").Split(';', ',')))));
        }

        public int DevolveTotalTarefasDia(DateTime dia, int filial, string ficheiroSql)
        {
            return Convert.ToInt32(BaseDados.Escalar(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("dia", dia.Date), ("byFilial", filial))));
        }

        public decimal DevolveTaxaTotalDia(DateTime dia, int filial, string ficheiroSql)
        {
            object taxa = BaseDados.Escalar(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("dia", dia.Date), ("byFilial", filial)));
            // Both null and DBNull read as 0, so a day the query returns nothing or NULL for gives
            // a rate of 0.
            return taxa == null || taxa == DBNull.Value ? 0 : Convert.ToDecimal(taxa);
        }
    }
}
