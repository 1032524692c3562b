/*
 * Exercises the workshop logic on rows seeded with SQL. It covers tasks per period and open tasks,
 * task counts per service document, completing a task, occupations and an employee's last
 * occupation, minutes per employee split into morning and afternoon windows, progress per
 * document, and a vehicle's history with lines drawn from three tables. Most tests prepend the
 * Funcionarios script, which places employees 9601 and 9602 in branch 96 and 9603 in branch 97;
 * the branch arguments below select on that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logic.OfiMaster;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/OfiMaster: the workshop's employee tasks and services, occupations, and the times per employee and per document.
    /// </summary>
    public class OfiMasterTests
    {
        private const string Funcionarios = "DELETE FROM tbFuncionarios WHERE byCodigo IN (9601, 9602, 9603);" +
            "INSERT INTO tbFuncionarios (byCodigo, teNome, byFilial) VALUES (9601,'Carlos',96),(9602,'Marta',96),(9603,'Pedro',97);";

        [Fact]
        public void TarefasPorPeriodoEmAbertoServicosEConclusao()
        {
            BaseDados.Executa("gestoc", Funcionarios + "DELETE FROM tbFuncionarios_Tarefas WHERE inFuncionario IN (9601, 9602, 9603);" +
                "INSERT INTO tbFuncionarios_Tarefas (inCodigo, inFuncionario, teDocumento_Tipo, inDocumento_Numero, dhData_Inicio, dhData_Fim, teDescricao, loConcluida) VALUES " +
                "(96001,9601,'FO',1,'2026-03-02 09:00','2026-03-02 10:00','Óleo',1),(96002,9601,'FO',1,'2026-03-02 10:00','2026-03-02 12:00','Travões',0)," +
                "(96003,9602,'OR',5,'2026-03-03 09:00','2026-03-03 11:00','Orçamento',0),(96004,9603,'FO',2,'2026-03-02 09:00','2026-03-02 10:00','Pneus',0)");
            var r = AspNet.Executa(() =>
            {
                var logic = new OfiFuncionariosTarefas_Logic();
                // Returns both FO tasks of Carlos on 2 March. Marta's task is OR and dated 3
                // March, and Pedro's is in branch 97.
                var dia2 = logic.DevolveRegistos(new List<string> { "FO" }, 96, 0, new DateTime(2026, 3, 2), new DateTime(2026, 3, 3));
                // Óleo is concluded, so Travões is the only open task of 9601.
                var abertas = string.Join(",", logic.TarefasEmAberto_DevolveRegistos(9601).Select(t => t.teDescricao));
                // Each document shows concluded over total tasks: FO 1 has Óleo done out of two,
                // and OR 5 has none done out of one. FO 2 belongs to Pedro in branch 97 and is
                // absent.
                var servicos = string.Join(";", new OfiServicos_Logic().DevolveRegistos(new List<string> { "FO", "OR" }, 96)
                    .Select(s => s.teDocumento_Tipo + s.inDocumento_Numero + ":" + s.inTarefasConcluidas + "/" + s.inTarefas));
                var ok = logic.AtualizaTarefa(96002, out var m1);
                // Completing the same task again fails, because the first call concluded it.
                var repetida = logic.AtualizaTarefa(96002, out var m2);
                // The trailing count asks for April, when no task exists.
                return (string.Join(",", dia2.Select(t => t.inCodigo + t.teNome)), abertas, servicos, ok, m1, repetida, m2,
                    logic.DevolveRegistos(new List<string>(), 96, 9602, new DateTime(2026, 4, 1), new DateTime(2026, 4, 2)).Count);
            });
            Assert.Equal("96001Carlos,96002Carlos", r.Item1);
            Assert.Equal("Travões", r.Item2);
            Assert.Equal("FO1:1/2;OR5:0/1", r.Item3);
            Assert.True(r.Item4);
            Assert.Equal("", r.Item5);
            Assert.False(r.Item6);
            Assert.Equal("A tarefa não existe ou já está concluída.", r.Item7);
            Assert.Equal(0, r.Item8);
            // Confirms the first completion was written to the table.
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT loConcluida FROM tbFuncionarios_Tarefas WHERE inCodigo = 96002")));
        }

        [Fact]
        public void OcupacoesEUltimaOcupacaoDoFuncionario()
        {
            // Employee 9601 has a finished Reparação row and a later, still open Limpeza row; 9602
            // has no time rows at all.
            BaseDados.Executa("gestoc", Funcionarios + "DELETE FROM tbTempos_Ocupacoes WHERE inCodigo IN (9601, 9602); DELETE FROM tbTempos WHERE inFuncionario IN (9601, 9602, 9603);" +
                "INSERT INTO tbTempos_Ocupacoes (inCodigo, teDescricao, loProdutiva) VALUES (9601,'Reparação',1),(9602,'Limpeza',0);" +
                "INSERT INTO tbTempos (inFuncionario, dhInicio, dhFim, teDocumento_Tipo, inDocumento_Numero, inOcupacao) VALUES " +
                "(9601,'2026-03-02 08:00','2026-03-02 09:00','FO',1,9601),(9601,'2026-03-02 09:00',NULL,'',0,9602)");
            var (ocupacao, ultima, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new OfiOcupacao_Logic();
                var o = logic.DevolveOcupacao(9602).Single();
                // The latest row is the open 09:00 one, so dhFim has no value.
                var u = logic.DevolveUltimaOcupacao(9601).Single();
                return (o.teDescricao + ";" + o.loProdutiva, u.teDescricao + ";" + u.dhInicio.ToString("HH:mm") + ";" + u.dhFim.HasValue,
                    logic.DevolveUltimaOcupacao(9602).Count);
            });
            Assert.Equal("Limpeza;False", ocupacao);
            Assert.Equal("Limpeza;09:00;False", ultima);
            // 9602 exists as an occupation code but has no rows in tbTempos.
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void TemposPorFuncionarioEPorDocumento()
        {
            var tempos = "DELETE FROM tbTempos WHERE inFuncionario IN (9601, 9602, 9603);" +
                "INSERT INTO tbTempos (inFuncionario, dhInicio, dhFim, teDocumento_Tipo, inDocumento_Numero) VALUES " +
                "(9601,'2026-03-02 08:30','2026-03-02 10:00','FO',1),(9601,'2026-03-02 12:30','2026-03-02 15:00','FO',1)," +
                "(9602,'2026-03-02 09:00','2026-03-02 09:45','FO',1),(9602,'2026-03-02 10:00','2026-03-02 11:00','OR',5)";
            BaseDados.Executa("gestoc", Funcionarios + tempos);
            // The gestocponto copy differs only in Marta's FO row, which ends at 09:30 instead of
            // 09:45, so a 30 in a result shows which database was read.
            BaseDados.Executa("gestocponto", Funcionarios + tempos.Replace("'2026-03-02 09:00','2026-03-02 09:45'", "'2026-03-02 09:00','2026-03-02 09:30'"));
            var (gestoc, ponto, progresso, marta) = AspNet.Executa(() =>
            {
                Func<List<Model.OfiMaster.OfiTemposFuncionarios_Model>, string> texto = l => string.Join(",", l.Select(t => t.teNome + ":" + t.inMinutosManha + "/" + t.inMinutosTarde));
                var docs = new List<string> { "FO" };
                // The windows are 08:00–12:00 and 13:00–17:00. Carlos: 08:30–10:00 gives 90 in the
                // morning, and 12:30–15:00 is clipped to 13:00–15:00, giving 120 in the afternoon.
                // Marta: 09:00–09:45 gives 45, and her OR row falls outside the FO filter.
                var a = texto(new OfiTemposFuncionarios_Logic().DevolveRegistos(docs, 96, "2026-03-02 08:00", "2026-03-02 12:00", "2026-03-02 13:00", "2026-03-02 17:00", false, 0));
                // With true and employee 9602, the 30 minutes come from gestocponto and Carlos is
                // not listed.
                var b = texto(new OfiTemposFuncionarios_Logic().DevolveRegistos(docs, 96, "2026-03-02 08:00", "2026-03-02 12:00", "2026-03-02 13:00", "2026-03-02 17:00", true, 9602));
                var logic = new OfiTemposProgresso_Logic();
                // Progress on FO 1 adds whole intervals without the windows: Carlos gets 90 + 150
                // = 240 and Marta 45. Every row has an end, so none is in progress.
                return (a, b, string.Join(",", logic.DevolveRegistos(96, 1, "FO", 0).Select(p => p.teNome + ":" + p.inMinutos + ":" + p.loEmCurso)),
                    logic.DevolveRegistos(96, 5, "OR", 9601).Count);
            });
            Assert.Equal("Carlos:90/120,Marta:45/0", gestoc);
            Assert.Equal("Marta:30/0", ponto);
            Assert.Equal("Carlos:240:False,Marta:45:False", progresso);
            Assert.Equal(0, marta);
        }
    
        [Fact]
        public void HistoricoDaViaturaEAsLinhasDasTresOrigens()
        {
            // Documents 9842 and 9843 share plate 96-OV-01; 9843 is an OVG in state 2, and 9844
            // has another plate. Document 9842 gets one line in each of the sales, guide and order
            // line tables.
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo IN ('OVF','OVG'); DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'OVF';" +
                "DELETE FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo = 'OVF'; DELETE FROM tbVendas_Encomendas_Linhas WHERE teEncomenda_Tipo = 'OVF';" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, teMatricula, inEstado, moTotal_Liquido) VALUES " +
                "('OVF',9842,0,'2026-03-02','96-OV-01',1,55),('OVG',9843,0,'2026-03-03','96-OV-01',2,10),('OVF',9844,0,'2026-03-04','96-OV-02',1,5);" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, teReferencia, nuQuantidade, moPreco_Unitario_Bruto, moPreco_Total_Descontado) VALUES ('OVF',9842,0,'FAT',1,40,40);" +
                "INSERT INTO tbVendas_Guias_Linhas (teGuia_Tipo, inGuia_Numero, inArtigo, teReferencia, nuQuantidade, moPreco_Unitario_Bruto, moPreco_Total_Descontado) VALUES ('OVF',9842,0,'FO',2,5,10);" +
                "INSERT INTO tbVendas_Encomendas_Linhas (teEncomenda_Tipo, inEncomenda_Numero, inArtigo, teReferencia, nuQuantidade, moPreco_Unitario_Bruto, moPreco_Total_Descontado) VALUES ('OVF',9842,0,'ORC',1,5,5)");
            var r = AspNet.Executa(() =>
            {
                var logic = new OfiViaturas_Logic();
                // Only OVF 9842 comes back, with total 55. OVG 9843 (state 2) is left out, and
                // 9844 has the other plate.
                var historico = logic.DevolveViaturasHistorico(new List<int> { 2 }, false, new List<string> { "OVF", "OVG" }, "96-OV-01", new DateTime(2026, 3, 1), new DateTime(2026, 3, 31));
                var linhas = logic.DevolveLinhasHistorico("OVF", 9842);
                return (string.Join(";", historico.Select(h => h.teDocumento_Tipo + h.inDocumento_Numero + ":" + h.moTotal_Liquido.ToString("0"))),
                    string.Join(";", linhas.Select(l => l.Referencia + "/" + l.Quantidade.ToString("0") + "/" + l.Total.ToString("0"))),
                    linhas.Select(l => l.Id).SequenceEqual(linhas.Select(l => l.Id).OrderBy(i => i)),
                    logic.DevolveLinhasHistorico("OVF", 9844).Count);
            });
            Assert.Equal("OVF9842:55", r.Item1);
            // Sorted before comparing, because the order across the three tables is not asserted;
            // the ids are checked separately to be ascending.
            Assert.Equal(new[] { "FAT/1/40", "FO/2/10", "ORC/1/5" }, r.Item2.Split(';').OrderBy(x => x));
            Assert.True(r.Item3);
            // 9844 has no lines in any of the three tables.
            Assert.Equal(0, r.Item4);
        }
    }
}
