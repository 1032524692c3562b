/*
 * Searches, inserts, updates and deletes employee tasks, each tied to an employee, an optional
 * document given by type and number, a start and end date, a description and a group. The search
 * runs a SQL file, while the writes are inline statements. Texts given as null become empty both
 * when filtering and when stored.
 */
using System;
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbFuncionarios_Tarefas_Dal
    {
        private readonly string con;

        public tbFuncionarios_Tarefas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, employee 0, empty texts, number 0, group 0 and DateTime.MinValue filter nothing; the dates keep the
        /// tasks that overlap them and the description matches in part.
        /// </summary>
        public List<tbFuncionarios_Tarefas_Model> DevolveRegistos(int inCodigo, int inFuncionario, string teDocumento_Tipo, int inDocumento_Numero, DateTime dhData_Inicio, DateTime dhData_Fim, string teDescricao, int inGrupo, string ficheiroSql)
        {
            // DateTime.MinValue, the default of an unset DateTime, turns into a null parameter
            // here, so the query receives no date at all; null texts become empty for the same
            // purpose of meaning no filter.
            return BaseDados.DevolveLista<tbFuncionarios_Tarefas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inFuncionario", inFuncionario), ("teDocumento_Tipo", teDocumento_Tipo ?? ""), ("inDocumento_Numero", inDocumento_Numero),
                    ("dhData_Inicio", dhData_Inicio == DateTime.MinValue ? (object)null : dhData_Inicio), ("dhData_Fim", dhData_Fim == DateTime.MinValue ? (object)null : dhData_Fim),
                    ("teDescricao", teDescricao ?? ""), ("inGrupo", inGrupo)));
        }

        /// <summary>
        /// The new code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int InsereRegisto(tbFuncionarios_Tarefas_Model modelo, out string saiMensagem)
        {
            // COALESCE stores an empty document type when the model's is null, so this insert
            // never leaves that column null; the new code comes back through the out value.
            BaseDados.EscreveNovo(con, "INSERT INTO tbFuncionarios_Tarefas (inFuncionario, teDocumento_Tipo, inDocumento_Numero, dhData_Inicio, dhData_Fim, teDescricao, inGrupo) " +
                "VALUES (@inFuncionario, COALESCE(@teDocumento_Tipo, ''), @inDocumento_Numero, @dhData_Inicio, @dhData_Fim, @teDescricao, @inGrupo)",
                BaseDados.Parametros(modelo), out int codigo, out saiMensagem);
            return codigo;
        }

        public bool AlteraRegisto(tbFuncionarios_Tarefas_Model modelo, out string saiMensagem)
        {
            // Same COALESCE rule as the insert; every other column is replaced from the model, the
            // row being found by inCodigo.
            return BaseDados.Escreve(con, "UPDATE tbFuncionarios_Tarefas SET inFuncionario = @inFuncionario, teDocumento_Tipo = COALESCE(@teDocumento_Tipo, ''), " +
                "inDocumento_Numero = @inDocumento_Numero, dhData_Inicio = @dhData_Inicio, dhData_Fim = @dhData_Fim, teDescricao = @teDescricao, inGrupo = @inGrupo " +
                "WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo), out saiMensagem, "A tarefa " + modelo.inCodigo + " não existe.");
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbFuncionarios_Tarefas WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)),
                out saiMensagem, "A tarefa " + inCodigo + " não existe.");
        }
    }
}
