/*
 * Reads and writes employee absences in tbFuncionarios_Ausencias. Both list methods go through the
 * private Devolve, which always sends the same eight filters plus paging. The two differ only in
 * whether the code picks one absence or leaves one out. Insert, update and delete use inline SQL
 * with values from the model or the code.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbFuncionarios_Ausencias_Dal
    {
        private readonly string con;

        public tbFuncionarios_Ausencias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, employee 0, reason 0, DateTime.MinValue and null flags filter nothing; the dates keep the absences
        /// that overlap them.
        /// </summary>
        public List<tbFuncionarios_Ausencias_Model> DevolveRegistos(int inCodigo, int inFuncionario, int inMotivo, int pagina, int registosPPagina, DateTime dataInicio, DateTime dataFim, bool? loAprovado, bool? loRejeitado, string ficheiroSql)
        {
            // excluiCodigo is 0 here, so no absence is left out and inCodigo acts as a normal
            // filter.
            return Devolve(inCodigo, 0, inFuncionario, inMotivo, pagina, registosPPagina, dataInicio, dataFim, loAprovado, loRejeitado, ficheiroSql);
        }

        /// <summary>
        /// The employee's other absences that overlap the dates: inCodigo is the absence being checked, left out.
        /// </summary>
        public List<tbFuncionarios_Ausencias_Model> DevolveRegistosExisteAusencia(int inCodigo, int inFuncionario, int inMotivo, int pagina, int registosPPagina, DateTime dataInicio, DateTime dataFim, bool? loAprovado, bool? loRejeitado, string ficheiroSql)
        {
            // The code moves to excluiCodigo and inCodigo becomes 0. Checking absence 17 sends
            // inCodigo 0 and excluiCodigo 17, so that absence is not returned among its own
            // overlaps.
            return Devolve(0, inCodigo, inFuncionario, inMotivo, pagina, registosPPagina, dataInicio, dataFim, loAprovado, loRejeitado, ficheiroSql);
        }

        private List<tbFuncionarios_Ausencias_Model> Devolve(int inCodigo, int excluiCodigo, int inFuncionario, int inMotivo, int pagina, int registosPPagina, DateTime dataInicio, DateTime dataFim, bool? loAprovado, bool? loRejeitado, string ficheiroSql)
        {
            // Both dates map DateTime.MinValue to a null parameter, while the two flags pass
            // through as nullable values. Unlike the nullable paging in the other lists, pagina
            // and registosPPagina are plain ints here, so a caller cannot pass null for them.
            return BaseDados.DevolveLista<tbFuncionarios_Ausencias_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("excluiCodigo", excluiCodigo), ("inFuncionario", inFuncionario), ("inMotivo", inMotivo),
                    ("dataInicio", dataInicio == DateTime.MinValue ? (object)null : dataInicio), ("dataFim", dataFim == DateTime.MinValue ? (object)null : dataFim),
                    ("loAprovado", loAprovado), ("loRejeitado", loRejeitado)).Paginacao(pagina, registosPPagina));
        }

        /// <summary>
        /// The new code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int AdicionaRegisto(tbFuncionarios_Ausencias_Model model, out string saiMensagem)
        {
            // inCodigo is not inserted; the new code comes back through codigo, and the bool that
            // EscreveNovo returns is not kept.
            BaseDados.EscreveNovo(con, "INSERT INTO tbFuncionarios_Ausencias (inFuncionario, inMotivo, dhData_Inicio, dhData_Fim, teObservacoes, loAprovado, loRejeitado) " +
                "VALUES (@inFuncionario, @inMotivo, @dhData_Inicio, @dhData_Fim, @teObservacoes, @loAprovado, @loRejeitado)", BaseDados.Parametros(model), out int codigo, out saiMensagem);
            return codigo;
        }

        public bool AlteraRegisto(tbFuncionarios_Ausencias_Model model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbFuncionarios_Ausencias SET inFuncionario = @inFuncionario, inMotivo = @inMotivo, dhData_Inicio = @dhData_Inicio, " +
                "dhData_Fim = @dhData_Fim, teObservacoes = @teObservacoes, loAprovado = @loAprovado, loRejeitado = @loRejeitado WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(model), out saiMensagem, "A ausência " + model.inCodigo + " não existe.");
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbFuncionarios_Ausencias WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "A ausência " + inCodigo + " não existe.");
        }
    }
}
