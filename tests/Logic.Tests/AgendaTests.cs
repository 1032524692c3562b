/*
 * Exercises the workshop agenda logic against the shared "gestoc" database. Each test seeds fixed
 * rows with BaseDados.Executa, runs its calls inside AspNet.Executa and returns one tuple, then
 * asserts on that tuple and on values read back with BaseDados.Escalar. The seed codes in the 87xx
 * range (employees 8701 and 8702, branch 87) keep these rows apart from other data. Each seed
 * deletes its own rows first, so a rerun starts from the same state. Tasks, occupancy, operators,
 * time records and agenda documents each have one test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Logic.Agenda;
using Model.Agenda;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Agenda: the workshop agenda's tasks, occupancy rates, operators and time records.
    /// </summary>
    public class AgendaTests
    {
        /// <summary>
        /// Shared seed. It removes the two test employees and all their tasks, re-creates both
        /// employees in branch 87 and sets the "Tempos;Horario" global to the four times behind the
        /// occupancy figures. Every test that starts with this string therefore begins with no
        /// tasks for these employees.
        /// </summary>
        private const string Funcionarios = "DELETE FROM tbFuncionarios_Tarefas WHERE inFuncionario IN (8701, 8702);" +
            "DELETE FROM tbFuncionarios WHERE byCodigo IN (8701, 8702);" +
            "INSERT INTO tbFuncionarios (byCodigo, teNome, byFilial) VALUES (8701,'Agenda Rui',87),(8702,'Agenda Ines',87);" +
            "REPLACE INTO tbGlobais (teDesignacao, teValor) VALUES ('Tempos;Horario','09:00;12:00;14:00;17:00');";

        [Fact]
        public void TarefasFiltradasCriadasAlteradasEApagadas()
        {
            // Both documents fall on the same day. Document 8701 is open, with closing number 0,
            // no closing type and plate AG-87-01. Document 8702 is closed as FT. Employee 8702
            // already has a 14:00–15:00 task on document 8702, which gives the filters below one
            // row to leave out.
            BaseDados.Executa("gestoc", Funcionarios +
                "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'AGOR' AND inDocumento_Numero IN (8701, 8702);" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, teMatricula, inFecho_Numero, teFecho_Tipo) VALUES " +
                "('AGOR',8701,1,'2031-02-18','AG-87-01',0,NULL),('AGOR',8702,1,'2031-02-18','AG-87-02',5,'FT');" +
                "INSERT INTO tbFuncionarios_Tarefas (inFuncionario, teDocumento_Tipo, inDocumento_Numero, dhData_Inicio, dhData_Fim, teDescricao) VALUES " +
                "(8702,'AGOR',8702,'2031-02-18 14:00','2031-02-18 15:00','Pintura')");
            var r = AspNet.Executa(() =>
            {
                var logic = new AgendaTarefas_Logic();
                // Creates the task under test: employee 8701 on the open document, from 09:00 to
                // 10:30. The returned id must be positive, and every later call uses it.
                int id = logic.NovaTarefa(new AgendaTarefa_Model { inFuncionario = 8701, teDocumento_Tipo = "AGOR", inDocumento_Numero = 8701,
                    dhData_Inicio = new DateTime(2031, 2, 18, 9, 0, 0), dhData_Fim = new DateTime(2031, 2, 18, 10, 30, 0), teDescricao = "Revisao" }, out string m);
                // Only the new task's document carries plate AG-87-01, so one row comes back. That
                // row carries the employee's name from tbFuncionarios, not the stored number.
                var porMatricula = logic.DevolveRegistos(0, 0, new List<string> { "AGOR" }, 0, DateTime.MinValue, DateTime.MinValue, "", "AG-87-01", 0, false, new List<string>(), 0);
                // With true as the tenth argument and branch 87, only the new task is expected.
                // The seeded task's document 8702 has a closing, while document 8701 has none.
                var abertas = logic.DevolveRegistos(0, 0, new List<string>(), 0, new DateTime(2031, 2, 18), new DateTime(2031, 2, 19), "", "", 0, true, new List<string>(), 87);
                // Excluding closing type FT leaves one row, because only document 8702 was closed
                // as FT.
                var semFT = logic.DevolveRegistos(0, 0, new List<string>(), 0, DateTime.MinValue, DateTime.MinValue, "", "", 0, false, new List<string> { "FT" }, 87);
                var tarefa = logic.DevolveTarefa(id);
                // The description and end time are changed on the model that was read back. The
                // reread below must show both changes as "Revisao geral 11:00".
                tarefa.teDescricao = "Revisao geral";
                tarefa.dhData_Fim = new DateTime(2031, 2, 18, 11, 0, 0);
                bool alterada = logic.AlteraTarefa(tarefa, out m);
                var depois = logic.DevolveTarefa(id);
                bool apagada = logic.ApagaTarefa(id, out m);
                // A second delete of the same id is refused with a message containing "não
                // existe". DevolveTarefa then gives null.
                bool outraVez = logic.ApagaTarefa(id, out string recusa);
                return (id, porMatricula.Count, porMatricula.First().teFuncionario, abertas.Count, abertas.First().inCodigo == id, semFT.Count,
                    alterada, depois.teDescricao + " " + depois.dhData_Fim.ToString("HH:mm"), apagada, outraVez, recusa, logic.DevolveTarefa(id) == null);
            });
            Assert.True(r.Item1 > 0);
            Assert.Equal(1, r.Item2);
            Assert.Equal("Agenda Rui", r.Item3);
            Assert.Equal(1, r.Item4);
            Assert.True(r.Item5);
            Assert.Equal(1, r.Item6);
            Assert.True(r.Item7);
            Assert.Equal("Revisao geral 11:00", r.Item8);
            Assert.True(r.Item9);
            Assert.False(r.Item10);
            Assert.Contains("não existe", r.Item11);
            Assert.True(r.Item12);
            // Only the seeded task of employee 8702 remains once the new task has been deleted.
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFuncionarios_Tarefas WHERE inFuncionario IN (8701, 8702)")));
        }

        [Fact]
        public void OcupacaoDosDiasEDosFuncionarios()
        {
            // Employee 8701 works 10:00–12:00 and employee 8702 works 16:00–18:00 on the same day.
            // Only 8702 is put in group 87, and the group filter below relies on that.
            BaseDados.Executa("gestoc", Funcionarios +
                "INSERT INTO tbFuncionarios_Tarefas (inFuncionario, dhData_Inicio, dhData_Fim, teDescricao) VALUES " +
                "(8701,'2031-02-18 10:00','2031-02-18 12:00','Motor'),(8702,'2031-02-18 16:00','2031-02-18 18:00','Travoes');" +
                "DELETE FROM tbFuncionarios_Funcionario_Grupo WHERE inFuncionario IN (8701, 8702);" +
                "INSERT INTO tbFuncionarios_Funcionario_Grupo (inFuncionario, inGrupo) VALUES (8702, 87)");
            var r = AspNet.Executa(() =>
            {
                var logic = new AgendaTarefas_Logic();
                // The range covers two consecutive days, so two summaries come back. The second
                // summary has no tasks.
                var dias = logic.DevolveResumoOcupacoes(new DateTime(2031, 2, 18), new DateTime(2031, 2, 19), 87);
                // A group of 0 lists every employee of branch 87, each with its own rate.
                var funcionarios = logic.DevolveTaxaFuncionarios(new DateTime(2031, 2, 18), 0, 87);
                var grupo = logic.DevolveTaxaFuncionarios(new DateTime(2031, 2, 18), 87, 87);
                return (dias.Count, dias[0].TotalTarefas, dias[0].TaxaOcupacaoTotal, dias[0].MinutosOcupados, dias[0].MinutosDisponiveis, dias[1].TotalTarefas,
                    string.Join(";", funcionarios.Select(x => x.teFuncionario + " " + x.TaxaOcupacao.ToString("0.00", CultureInfo.InvariantCulture))),
                    string.Join(";", grupo.Select(x => x.inFuncionario)));
            });
            Assert.Equal(2, r.Item1);
            Assert.Equal(2, r.Item2);
            // The expected figures fit 120 occupied minutes for 8701 plus 60 for 8702, whose task
            // counts only up to 17:00, giving 180. Against 2 × 480 available minutes (09:00 to
            // 17:00 each) that is 960, and 180 / 960 = 18.75%.
            Assert.Equal(18.75m, r.Item3);
            Assert.Equal(180m, r.Item4);
            Assert.Equal(960m, r.Item5);
            Assert.Equal(0, r.Item6);
            // The same reckoning per employee gives 60 / 480 = 12.50 and 120 / 480 = 25.00. The
            // invariant culture fixes the decimal point whatever the web culture is.
            Assert.Equal("Agenda Ines 12.50;Agenda Rui 25.00", r.Item7);
            // With group 87, only employee 8702 is listed, since only it was linked to that group.
            Assert.Equal("8702", r.Item8);
        }

        [Fact]
        public void OperadoresDaAgenda()
        {
            // Operator 8701 is linked to employee 8701. The assert below checks that name, mail
            // and employee come back exactly as inserted.
            BaseDados.Executa("gestoc", "DELETE FROM tbOperadores WHERE byNumero = 8701;" +
                "INSERT INTO tbOperadores (byNumero, byCodigo, teNome, teMail, inFuncionario) VALUES (8701, 1, 'Agenda Operador', 'op@oficina.pt', 8701)");
            var r = AspNet.Executa(() =>
            {
                var operador = new AgendaOperadores_Logic().DevolveOperadores().Single(x => x.byNumero == 8701);
                return (operador.teNome, operador.teMail, operador.inFuncionario);
            });
            Assert.Equal(("Agenda Operador", "op@oficina.pt", 8701), r);
        }

        [Fact]
        public void TemposFiltradosEPaginados()
        {
            // Three time records on one day: employee 8701 on documents 8701 and 8702, and
            // employee 8702 on document 8701.
            BaseDados.Executa("gestoc", Funcionarios + "DELETE FROM tbTempos WHERE inFuncionario IN (8701, 8702);" +
                "INSERT INTO tbTempos (inFuncionario, dhInicio, dhFim, teDocumento_Tipo, inDocumento_Numero) VALUES " +
                "(8701,'2031-02-18 09:00','2031-02-18 10:00','AGOR',8701),(8701,'2031-02-18 10:00','2031-02-18 11:00','AGOR',8702)," +
                "(8702,'2031-02-18 11:00','2031-02-18 12:00','AGOR',8701)");
            var r = AspNet.Executa(() =>
            {
                var logic = new AgendaTempos_Logic();
                // A whole-day range in branch 87 returns all three records, so a page size of 0
                // does not cut the list.
                var dia = logic.DevolveRegistos(87, new DateTime(2031, 2, 18), new DateTime(2031, 2, 18, 23, 59, 0), "", 0, 0, "", 1, 0);
                // A fragment of the first employee's name plus type AGOR leaves that employee's
                // two records. Page 2 of size 1 holds the second of them, on document 8702.
                var pagina2 = logic.DevolveRegistos(87, DateTime.MinValue, DateTime.MinValue, "Rui", 0, 0, "AGOR", 2, 1);
                // Both employees have time on document 8701, so both appear, the first employee
                // listed first.
                var documento = logic.DevolveRegistosOcupacaoes(87, DateTime.MinValue, DateTime.MinValue, "", 0, "8701", "AGOR", 1, 10);
                // A start date after the seeded day finds nothing.
                var vazio = logic.DevolveRegistos(87, new DateTime(2031, 3, 1), DateTime.MinValue, "", 0, 0, "", 1, 10);
                return (dia.Count, pagina2.Single().inDocumento_Numero, string.Join(";", documento.Select(x => x.teFuncionario)), vazio.Count);
            });
            Assert.Equal((3, 8702, "Agenda Rui;Agenda Ines", 0), r);
        }

        [Fact]
        public void DocumentosDaAgendaCriadosListadosEAlterados()
        {
            // The AGRP series of branch 87 starts at numerator 40, so the next documents get 41
            // and 42. A task for AGRP 41 is seeded before that document exists, and the task
            // summary later counts it. Client 87001 has no contact and owns vehicle AG-87-09.
            // Company 87 has warehouse 2.
            BaseDados.Executa("gestoc", Funcionarios +
                "DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'AGRP'; DELETE FROM tbDocumentos_Serie WHERE teDocumento_Tipo = 'AGRP';" +
                "INSERT INTO tbDocumentos_Serie (teTipo_Entidade, teDocumento_Tipo, byFilial, teSerie, inNumerador) VALUES ('Clientes','AGRP',87,'A',40);" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'AGRP'; INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao) VALUES ('AGRP','Reparacao agenda');" +
                "DELETE FROM tbClientes WHERE inCodigo = 87001; INSERT INTO tbClientes (inCodigo, teNome, teMorada, teContribuinte, teContacto) VALUES (87001,'Cliente Agenda','Rua da Oficina','500000087',NULL);" +
                "DELETE FROM tbViaturas WHERE teMatricula = 'AG-87-09'; INSERT INTO tbViaturas (teMatricula, teMarca, teModelo, inProprietario, teNome) VALUES ('AG-87-09','Renault','Clio',87001,'Cliente Agenda');" +
                "DELETE FROM tbViaturas_Estados WHERE inCodigo IN (871, 872); INSERT INTO tbViaturas_Estados (inCodigo, teDescricao) VALUES (871,'Agenda em espera'),(872,'Agenda em curso');" +
                "DELETE FROM tbEmpresas WHERE byCodigo = 87; INSERT INTO tbEmpresas (byCodigo, teDesignacao_Primeira, byArmazem) VALUES (87,'Oficina Agenda',2);" +
                "DELETE FROM tbOperadores WHERE byNumero = 8701; INSERT INTO tbOperadores (byNumero, byCodigo, teNome) VALUES (8701, 1, 'Agenda Operador');" +
                "INSERT INTO tbFuncionarios_Tarefas (inFuncionario, teDocumento_Tipo, inDocumento_Numero, dhData_Inicio, dhData_Fim, teDescricao) VALUES (8701,'AGRP',41,'2031-02-18 09:00','2031-02-18 10:00','Diagnostico')");
            var r = AspNet.Executa(() =>
            {
                var logic = new AgendaDocumentos_Logic();
                var novo = new AgendaDocumento_Model { DocTipo = "AGRP", Filial = 87, Matricula = "AG-87-09", IdEntidade = 87001, Estado = 871,
                    DataEntrada = new DateTime(2031, 2, 18, 9, 0, 0), DataSaida = new DateTime(2031, 2, 18, 18, 0, 0), DataPrevistaEntrega = new DateTime(2031, 2, 18, 17, 0, 0) };
                // The first document takes number 41 from the series.
                int numero = logic.NovoDocumentoV2(novo, 3, 1, out string m);
                // A plate with no row in tbViaturas is refused: the call returns 0 with "Viatura
                // inexistente.".
                int semViatura = logic.NovoDocumentoV2(new AgendaDocumento_Model { DocTipo = "AGRP", Filial = 87, Matricula = "AG-87-00" }, 3, 1, out string msgViatura);
                // Branch 86 has no company row, so the call returns 0 with "Empresa inexistente.".
                // Neither refusal uses up a number, because the next document still gets 42.
                int semEmpresa = logic.NovoDocumento(new AgendaDocumento_Model { DocTipo = "AGRP", Filial = 86, Matricula = "AG-87-09" }, "", out string msgEmpresa);
                // No entity is given here, yet the row read back at the end carries client 87001,
                // the vehicle's owner. It also carries operator 8701, matched from the operator
                // name passed in.
                int segundo = logic.NovoDocumento(new AgendaDocumento_Model { DocTipo = "AGRP", Filial = 87, Matricula = "AG-87-09", Estado = 871 }, "Agenda Operador", out m);
                var doc = logic.DevolveDocumento("AGRP", numero);
                doc.Estado = 872;
                // Three lines of work. Afterwards the first line comes back as the task summary's
                // ResumoServicosEfetuar, while the stored column keeps the other two lines.
                doc.TrabalhosEfectuar = "Trocar oleo\r\nFiltro\r\nPastilhas";
                doc.Quilometros = "120000";
                bool alterado = logic.AlteraDocumento(doc, out m);
                // An empty document type is refused with false and a message.
                bool recusado = logic.AlteraDocumento(new AgendaDocumento_Model { DocTipo = "", DocNum = 1 }, out string msgRecusa);
                var resumo = logic.DevolveResumoTarefasDocumento("AGRP", numero);
                // The filters are state 872, true, type AGRP, one day, the plate, page 1 of 10 and
                // branch 87. They give one row, one page and a total of 1: document 41, now in
                // state 872.
                var pagina = logic.DevolveDocumentos(new List<int> { 872 }, true, new List<string> { "AGRP" }, new DateTime(2031, 2, 18), new DateTime(2031, 2, 18), 0, "AG-87-09", 1, 10, 87, out int paginas, out int total);
                // Despite the variable's name, this call finds document 42, the only one still in
                // state 871.
                var vazio = logic.DevolveDocumentos(new List<int> { 871 }, false, new List<string> { "AGRP" }, DateTime.MinValue, DateTime.MinValue, 0, "", 1, 10, 87, out _, out int totalVazio);
                var estados = logic.DevolveEstadosDocumentos(new List<int> { 871, 872 });
                bool autoriza = logic.Viatura_AutorizaTransmissaoDados(true, "AG-87-09");
                // A blank plate gives false. AG-87-09 gives true, and the vehicle read back
                // afterwards shows the flag set.
                bool semMatricula = logic.Viatura_AutorizaTransmissaoDados(true, " ");
                var viatura = logic.DevolveViaturas("AG-87-09").Single();
                return (numero + ":" + segundo, semViatura + ":" + msgViatura + ":" + semEmpresa + ":" + msgEmpresa, doc.Nome + "|" + doc.Contribuinte + "|" + doc.Marca, alterado, recusado + ":" + msgRecusa,
                    resumo.Tarefas.Count + "|" + resumo.Estado + "|" + resumo.ResumoServicosEfetuar + "|" + resumo.Quilometros + "|" + resumo.Modelo,
                    pagina.Count + ":" + paginas + ":" + total + ":" + string.Join(",", vazio.Select(x => x.DocNum)) + ":" + totalVazio, string.Join(";", estados),
                    autoriza + ":" + semMatricula + ":" + viatura.AutorizaTransmissaoDados);
            });
            Assert.Equal("41:42", r.Item1);
            Assert.Equal("0:Viatura inexistente.:0:Empresa inexistente.", r.Item2);
            Assert.Equal("Cliente Agenda|500000087|Renault", r.Item3);
            Assert.True(r.Item4);
            Assert.Equal("False:O tipo de documento e número são necessários", r.Item5);
            Assert.Equal("1|Agenda em curso|Trocar oleo|120000|Clio", r.Item6);
            Assert.Equal("1:1:1:42:1", r.Item7);
            Assert.Equal("Agenda em espera;Agenda em curso", r.Item8);
            Assert.Equal("True:False:True", r.Item9);
            // The client's NULL contact is stored on the document as "Sem informação".
            Assert.Equal("Filtro\r\nPastilhas|Sem informação", BaseDados.Escalar("gestoc", "SELECT CONCAT(meTrabalhos_Efectuar, '|', teContacto) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'AGRP' AND inDocumento_Numero = 41"));
            // The numerator ends at 42: two documents were made, and the two refusals took no
            // number.
            Assert.Equal(42, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbDocumentos_Serie WHERE teDocumento_Tipo = 'AGRP'")));
            // The warehouse 2 on document 42 comes from company 87.
            Assert.Equal("87001:Cliente Agenda:2:8701", BaseDados.Escalar("gestoc", "SELECT CONCAT(inEntidade, ':', teNome, ':', byArmazem, ':', byOperador) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'AGRP' AND inDocumento_Numero = 42"));
        }
    }
}
