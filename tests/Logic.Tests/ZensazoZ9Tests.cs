using System;
using System.Collections.Generic;
using System.Linq;
using Logic.Zensazo;
using Model.Gestoc;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Zensazo, group Z9: employees, their groups, schedules, tasks, holidays and absences, public holidays,
    /// periods and time records.
    /// </summary>
    public class ZensazoZ9Tests
    {
        [Fact]
        public void FuncionariosFiltradosPaginadosCriadosEAlterados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Funcionario_Grupo WHERE inFuncionario BETWEEN 901 AND 999; DELETE FROM tbFuncionarios WHERE byCodigo BETWEEN 901 AND 999 OR teNome LIKE 'Z9%';" +
                "INSERT INTO tbFuncionarios (byCodigo, teNome, teMail, byFilial, loInactivo, loVendedor) VALUES (901,'Z9 Ana','ana@z9.pt',1,0,1),(902,'Z9 Bruno',NULL,1,0,0),(903,'Z9 Carla',NULL,2,1,0);" +
                "INSERT INTO tbFuncionarios_Funcionario_Grupo VALUES (902, 9901)");
            var (vendedores, grupo, pagina2, nenhum, novo, alterado, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Logic();
                var id = logic.AdicionaRegisto(new tbFuncionarios_Model { teNome = "Z9 Duarte", byFilial = 2 }, out _);
                var ok = logic.AlteraRegisto(new tbFuncionarios_Model { byCodigo = 901, teNome = "Z9 Ana Silva", teMail = "ana@z9.pt", byFilial = 1, loVendedor = true }, out _);
                logic.AlteraRegisto(new tbFuncionarios_Model { byCodigo = 999, teNome = "Z9 Ninguém" }, out string erro);
                return (string.Join(",", logic.DevolveRegistos(0, 0, "Z9", 1, false, null, null, true).Select(f => f.teNome)),
                    logic.DevolveRegistos(0, 9901, "", 0, null, null, null, null).Single().teNome,
                    string.Join(",", logic.DevolveRegistos(0, 0, "Z9", 0, null, 2, 2, null).Select(f => f.teNome)),
                    logic.DevolveRegistos(0, 0, "Z9 Xavier", 0, null, 1, 10, null).Count, id, ok, erro);
            });
            Assert.Equal("Z9 Ana Silva", vendedores);
            Assert.Equal("Z9 Bruno", grupo);
            Assert.Equal("Z9 Carla,Z9 Duarte", pagina2);
            Assert.Equal(0, nenhum);
            Assert.True(novo > 0);
            Assert.Equal("Z9 Duarte", BaseDados.Escalar("gestoc", "SELECT teNome FROM tbFuncionarios WHERE byCodigo = " + novo));
            Assert.True(alterado);
            Assert.Equal("O funcionário 999 não existe.", inexistente);
        }

        [Fact]
        public void GruposDeFuncionariosCriadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Grupos WHERE teDescricao LIKE 'Z9%'");
            var (id, lido, filtrados, alterado, apagado, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Grupos_Logic();
                var codigo = logic.InsereRegisto(new tbFuncionarios_Grupos_Model { teDescricao = "Z9 Mecânica" }, out _);
                logic.InsereRegisto(new tbFuncionarios_Grupos_Model { teDescricao = "Z9 Pintura" }, out _);
                var ok = logic.AlteraRegisto(new tbFuncionarios_Grupos_Model { inCodigo = codigo, teDescricao = "Z9 Mecânica Geral" }, out _);
                var nome = logic.DevolveRegistos(codigo, "").Single().teDescricao;
                var lista = string.Join(",", logic.DevolveRegistos(0, "Z9").Select(g => g.teDescricao));
                var apaga = logic.ApagaRegisto(codigo, out _);
                logic.ApagaRegisto(codigo, out string erro);
                return (codigo, nome, lista, ok, apaga, erro, logic.DevolveRegistos(0, "Z9 Chapa").Count);
            });
            Assert.Equal("Z9 Mecânica Geral", lido);
            Assert.Equal("Z9 Mecânica Geral,Z9 Pintura", filtrados);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.Equal("O grupo " + id + " não existe.", inexistente);
            Assert.Equal(0, vazio);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFuncionarios_Grupos WHERE teDescricao LIKE 'Z9%'"));
        }

        [Fact]
        public void FuncionariosDoGrupoPorFilialEInactivos()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Funcionario_Grupo WHERE inFuncionario BETWEEN 911 AND 919; DELETE FROM tbFuncionarios WHERE byCodigo BETWEEN 911 AND 919;" +
                "DELETE FROM tbFuncionarios_Grupos WHERE inCodigo IN (9911, 9912);" +
                "INSERT INTO tbFuncionarios (byCodigo, teNome, byFilial, loInactivo) VALUES (911,'Z9 Rui',1,0),(912,'Z9 Sara',2,0),(913,'Z9 Tiago',1,1);" +
                "INSERT INTO tbFuncionarios_Grupos VALUES (9911,'Z9 Oficina'),(9912,'Z9 Balcão');" +
                "INSERT INTO tbFuncionarios_Funcionario_Grupo VALUES (911,9911),(912,9911),(913,9911),(911,9912)");
            var (oficinaFilial1, gruposRui, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Funcionario_Grupo_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, 9911, 1, false).Select(r => r.teNome)),
                    string.Join(",", logic.DevolveRegistos(911, 0, 0, null).Select(r => r.teGrupo)),
                    logic.DevolveRegistos(912, 9912, 0, null).Count);
            });
            Assert.Equal("Z9 Rui", oficinaFilial1);
            Assert.Equal("Z9 Balcão,Z9 Oficina", gruposRui);
            Assert.Equal(0, vazio);
        }

        [Fact]
        public void ServicosDosGruposDoFuncionario()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Grupo_Servico WHERE inGrupo IN (9921, 9922); DELETE FROM tbFuncionarios_Grupos WHERE inCodigo IN (9921, 9922);" +
                "DELETE FROM tbFuncionarios_Funcionario_Grupo WHERE inFuncionario = 921;" +
                "INSERT INTO tbFuncionarios_Grupos VALUES (9921,'Z9 Eletricidade'),(9922,'Z9 Pneus');" +
                "INSERT INTO tbFuncionarios_Grupo_Servico VALUES (9921,71),(9921,72),(9922,73);" +
                "INSERT INTO tbFuncionarios_Funcionario_Grupo VALUES (921,9922)");
            var (doGrupo, doFuncionario, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Grupo_Servico_Logic();
                return (string.Join(",", logic.DevolveRegistos(9921, 0, 0).Select(s => s.inServico)),
                    string.Join(",", logic.DevolveRegistos(0, 0, 921).Select(s => s.teGrupo + ":" + s.inServico)),
                    logic.DevolveRegistos(9922, 71, 0).Count);
            });
            Assert.Equal("71,72", doGrupo);
            Assert.Equal("Z9 Pneus:73", doFuncionario);
            Assert.Equal(0, vazio);
        }

        [Fact]
        public void HorarioDoFuncionarioCriadoEAlterado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Horario WHERE inFuncionario IN (931, 932)");
            var (dias, fim, outro, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Horario_Logic();
                var id = logic.InsereRegisto(new tbFuncionarios_Horario_Model { inFuncionario = 931, byDia_Semana = 2, dhInicio = new TimeSpan(9, 0, 0), dhFim = new TimeSpan(13, 0, 0) }, out _);
                logic.InsereRegisto(new tbFuncionarios_Horario_Model { inFuncionario = 931, byDia_Semana = 1, dhInicio = new TimeSpan(9, 0, 0), dhFim = new TimeSpan(18, 0, 0) }, out _);
                logic.AlteraRegisto(new tbFuncionarios_Horario_Model { inCodigo = id, inFuncionario = 931, byDia_Semana = 2, dhInicio = new TimeSpan(9, 0, 0), dhFim = new TimeSpan(12, 30, 0) }, out _);
                logic.AlteraRegisto(new tbFuncionarios_Horario_Model { inCodigo = -1, inFuncionario = 931 }, out string erro);
                var lista = logic.DevolveRegistos(931);
                return (string.Join(",", lista.Select(h => h.byDia_Semana)), lista.Single(h => h.byDia_Semana == 2).dhFim.ToString(), logic.DevolveRegistos(932).Count, erro);
            });
            Assert.Equal("1,2", dias);
            Assert.Equal("12:30:00", fim);
            Assert.Equal(0, outro);
            Assert.Equal("O horário -1 não existe.", inexistente);
        }

        [Fact]
        public void TarefasFiltradasCriadasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Tarefas WHERE inFuncionario IN (941, 942)");
            var (doDia, doDocumento, descricao, apagada, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Tarefas_Logic();
                var id = logic.InsereRegisto(new tbFuncionarios_Tarefas_Model { inFuncionario = 941, teDocumento_Tipo = "OR", inDocumento_Numero = 15, dhData_Inicio = new DateTime(2026, 5, 4, 9, 0, 0),
                    dhData_Fim = new DateTime(2026, 5, 4, 11, 0, 0), teDescricao = "Revisão", inGrupo = 3 }, out _);
                var outra = logic.InsereRegisto(new tbFuncionarios_Tarefas_Model { inFuncionario = 941, teDocumento_Tipo = "OR", inDocumento_Numero = 16, dhData_Inicio = new DateTime(2026, 5, 5, 9, 0, 0),
                    dhData_Fim = new DateTime(2026, 5, 5, 10, 0, 0), teDescricao = "Pneus", inGrupo = 3 }, out _);
                logic.AlteraRegisto(new tbFuncionarios_Tarefas_Model { inCodigo = id, inFuncionario = 941, teDocumento_Tipo = "OR", inDocumento_Numero = 15, dhData_Inicio = new DateTime(2026, 5, 4, 9, 0, 0),
                    dhData_Fim = new DateTime(2026, 5, 4, 12, 0, 0), teDescricao = "Revisão geral", inGrupo = 3 }, out _);
                var dia = logic.DevolveRegistos(0, 941, "", 0, new DateTime(2026, 5, 4), new DateTime(2026, 5, 5), "", 0).Single().teDescricao;
                var documento = logic.DevolveRegistos(0, 0, "OR", 16, DateTime.MinValue, DateTime.MinValue, "", 3).Single().inCodigo == outra;
                var texto = logic.DevolveRegistos(0, 941, "", 0, DateTime.MinValue, DateTime.MinValue, "geral", 0).Single().dhData_Fim.Hour;
                var apaga = logic.ApagaRegisto(outra, out _);
                logic.ApagaRegisto(outra, out string erro);
                return (dia, documento, texto, apaga, erro == "A tarefa " + outra + " não existe.", logic.DevolveRegistos(0, 942, "", 0, DateTime.MinValue, DateTime.MinValue, "", 0).Count);
            });
            Assert.Equal("Revisão geral", doDia);
            Assert.True(doDocumento);
            Assert.Equal(12, descricao);
            Assert.True(apagada);
            Assert.True(inexistente);
            Assert.Equal(0, vazio);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFuncionarios_Tarefas WHERE inFuncionario = 941"));
        }

        [Fact]
        public void FeriasListadasVerificadasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Ferias WHERE inFuncionario IN (951, 952)");
            var (agosto, total, pagina2, sobrepostas, aprovadas, alheia, apagada) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Ferias_Logic();
                var agostoId = logic.InsereRegisto(new tbFuncionarios_Ferias_Model { inFuncionario = 951, dhInicio = new DateTime(2026, 8, 3), dhFim = new DateTime(2026, 8, 15) }, out _);
                logic.InsereRegisto(new tbFuncionarios_Ferias_Model { inFuncionario = 951, dhInicio = new DateTime(2026, 12, 21), dhFim = new DateTime(2026, 12, 24), loAprovado = true }, out _);
                logic.InsereRegisto(new tbFuncionarios_Ferias_Model { inFuncionario = 951, dhInicio = new DateTime(2026, 4, 6), dhFim = new DateTime(2026, 4, 8), loRejeitado = true }, out _);
                logic.AlteraRegisto(new tbFuncionarios_Ferias_Model { inCodigo = agostoId, inFuncionario = 951, dhInicio = new DateTime(2026, 8, 3), dhFim = new DateTime(2026, 8, 15), loAprovado = true }, out _);
                var lista = logic.DevolveRegistos(0, 951, new DateTime(2026, 8, 1), new DateTime(2026, 8, 31), null, null, null, null, out int t1);
                var pagina = logic.DevolveRegistos(0, 951, DateTime.MinValue, DateTime.MinValue, 2, 2, null, null, out int todas);
                var existe = logic.DevolveRegistosExisteFerias(agostoId, 951, new DateTime(2026, 8, 10), new DateTime(2026, 12, 22), null, null, null, false, out _);
                var aprov = logic.DevolveRegistos(0, null, DateTime.MinValue, DateTime.MinValue, 0, 0, true, null, out _).Count(f => f.inFuncionario == 951);
                logic.ApagaRegistoFuncionario(agostoId, 952, out string erro);
                var apaga = logic.ApagaRegisto(agostoId, out _);
                return (lista.Single().loAprovado, todas, pagina.Single().dhInicio.Month, string.Join(",", existe.Select(f => f.dhInicio.Month)), aprov,
                    erro == "As férias " + agostoId + " não são do funcionário 952.", apaga);
            });
            Assert.True(agosto);
            Assert.Equal(3, total);
            Assert.Equal(12, pagina2);
            Assert.Equal("12", sobrepostas);
            Assert.Equal(2, aprovadas);
            Assert.True(alheia);
            Assert.True(apagada);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFuncionarios_Ferias WHERE inFuncionario = 951"));
        }

        [Fact]
        public void DiasDeFeriasPorAnoComTotalERepetidoRecusado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Dias_Ferias WHERE inFuncionario IN (961, 962)");
            var (inserido, repetido, dias, total, pagina2, apagado, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Dias_Ferias_Logic();
                var ok = logic.InsereRegisto(new tbFuncionarios_Dias_Ferias_Model { inFuncionario = 961, inAno = 2025, inDias = 22 }, out _);
                logic.InsereRegisto(new tbFuncionarios_Dias_Ferias_Model { inFuncionario = 961, inAno = 2026, inDias = 22 }, out _);
                logic.InsereRegisto(new tbFuncionarios_Dias_Ferias_Model { inFuncionario = 961, inAno = 2024, inDias = 20 }, out _);
                var duplicado = logic.InsereRegisto(new tbFuncionarios_Dias_Ferias_Model { inFuncionario = 961, inAno = 2026, inDias = 25 }, out _);
                logic.AlteraRegisto(new tbFuncionarios_Dias_Ferias_Model { inFuncionario = 961, inAno = 2026, inDias = 25 }, out _);
                var ano = logic.DevolveRegistos(961, 2026, null, null, out _).Single().inDias;
                var pagina = logic.DevolveRegistos(961, 0, 2, 2, out int todos);
                var apaga = logic.ApagaRegisto(961, 2024, out _);
                return (ok, duplicado, ano, todos, pagina.Single().inAno, apaga, logic.DevolveRegistos(962, 0, 1, 10, out _).Count);
            });
            Assert.True(inserido);
            Assert.False(repetido);
            Assert.Equal(25, dias);
            Assert.Equal(3, total);
            Assert.Equal(2024, pagina2);
            Assert.True(apagado);
            Assert.Equal(0, vazio);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFuncionarios_Dias_Ferias WHERE inFuncionario = 961"));
        }

        [Fact]
        public void AusenciasComMotivoListadasVerificadasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Ausencias WHERE inFuncionario IN (971, 972); DELETE FROM tbFuncionarios_Ausencias_Motivos WHERE inCodigo = 9971;" +
                "INSERT INTO tbFuncionarios_Ausencias_Motivos VALUES (9971, 'Z9 Consulta médica')");
            var (motivo, pagina2, sobreposta, rejeitadas, alterada, apagada, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Ausencias_Logic();
                var manha = logic.AdicionaRegisto(new tbFuncionarios_Ausencias_Model { inFuncionario = 971, inMotivo = 9971, dhData_Inicio = new DateTime(2026, 3, 2, 9, 0, 0), dhData_Fim = new DateTime(2026, 3, 2, 12, 0, 0) }, out _);
                var tarde = logic.AdicionaRegisto(new tbFuncionarios_Ausencias_Model { inFuncionario = 971, inMotivo = 9971, dhData_Inicio = new DateTime(2026, 3, 2, 14, 0, 0), dhData_Fim = new DateTime(2026, 3, 2, 18, 0, 0) }, out _);
                logic.AdicionaRegisto(new tbFuncionarios_Ausencias_Model { inFuncionario = 971, inMotivo = 9971, dhData_Inicio = new DateTime(2026, 3, 9, 9, 0, 0), dhData_Fim = new DateTime(2026, 3, 9, 18, 0, 0), loRejeitado = true }, out _);
                var ok = logic.AlteraRegisto(new tbFuncionarios_Ausencias_Model { inCodigo = manha, inFuncionario = 971, inMotivo = 9971, dhData_Inicio = new DateTime(2026, 3, 2, 9, 0, 0), dhData_Fim = new DateTime(2026, 3, 2, 12, 0, 0), loAprovado = true }, out _);
                var lista = logic.DevolveRegistos(0, 971, 9971, 2, 2, DateTime.MinValue, DateTime.MinValue, null, null);
                var existe = logic.DevolveRegistosExisteAusencia(tarde, 971, 0, 0, 0, new DateTime(2026, 3, 2, 11, 0, 0), new DateTime(2026, 3, 2, 15, 0, 0), null, false);
                var rej = logic.DevolveRegistos(0, 971, 0, 0, 0, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), null, true).Count;
                var apaga = logic.ApagaRegisto(tarde, out _);
                logic.ApagaRegisto(tarde, out string erro);
                return (logic.DevolveRegistos(manha, 0, 0, 0, 0, DateTime.MinValue, DateTime.MinValue, true, null).Single().teMotivo, lista.Single().dhData_Inicio.Day,
                    existe.Single().inCodigo == manha, rej, ok, apaga, erro == "A ausência " + tarde + " não existe.");
            });
            Assert.Equal("Z9 Consulta médica", motivo);
            Assert.Equal(9, pagina2);
            Assert.True(sobreposta);
            Assert.Equal(1, rejeitadas);
            Assert.True(alterada);
            Assert.True(apagada);
            Assert.True(inexistente);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFuncionarios_Ausencias WHERE inFuncionario = 971"));
        }

        [Fact]
        public void MotivosDeAusenciaCriadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFuncionarios_Ausencias_Motivos WHERE teDescricao LIKE 'Z9m%'");
            var (lido, alterado, apagado, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbFuncionarios_Ausencias_Motivos_Logic();
                var id = logic.AdicionaRegisto(new tbFuncionarios_Ausencias_Motivos_Model { teDescricao = "Z9m Formação" }, out _);
                var ok = logic.AlteraRegisto(new tbFuncionarios_Ausencias_Motivos_Model { inCodigo = id, teDescricao = "Z9m Formação externa" }, out _);
                var nome = logic.DevolveRegistos(id).Single().teDescricao;
                var apaga = logic.ApagaRegisto(id, out _);
                logic.AlteraRegisto(new tbFuncionarios_Ausencias_Motivos_Model { inCodigo = id, teDescricao = "Z9m" }, out string erro);
                return (nome, ok, apaga, erro == "O motivo de ausência " + id + " não existe.", logic.DevolveRegistos(id).Count);
            });
            Assert.Equal("Z9m Formação externa", lido);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.True(inexistente);
            Assert.Equal(0, vazio);
        }

        [Fact]
        public void FeriadosPorDataIntervaloEDiaRepetidoRecusado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFeriados WHERE YEAR(dhData_Feriado) = 2031");
            var (natal, intervalo, unico, nenhum, repetido, alterado, apagado) = AspNet.Executa(() =>
            {
                var logic = new tbFeriados_Logic();
                var id = logic.AdicionaRegisto(new tbFeriados_Model { dhData_Feriado = new DateTime(2031, 12, 25), teDescricao = "Natal" }, out _);
                logic.AdicionaRegisto(new tbFeriados_Model { dhData_Feriado = new DateTime(2031, 12, 8), teDescricao = "Imaculada Conceição" }, out _);
                logic.AdicionaRegisto(new tbFeriados_Model { dhData_Feriado = new DateTime(2031, 10, 5), teDescricao = "Implantação da República" }, out _);
                var dup = logic.AdicionaRegisto(new tbFeriados_Model { dhData_Feriado = new DateTime(2031, 12, 25), teDescricao = "Outro" }, out string erro);
                var ok = logic.AlteraRegisto(new tbFeriados_Model { inCodigo = id, dhData_Feriado = new DateTime(2031, 12, 25), teDescricao = "Dia de Natal" }, out _);
                var porData = logic.DevolveRegistos(0, new DateTime(2031, 12, 25), "").Single().teDescricao;
                var dezembro = string.Join(",", logic.DevolveRegistosIntervaloDatas(new DateTime(2031, 12, 1), new DateTime(2031, 12, 31)).Select(f => f.dhData_Feriado.Day));
                var dia = logic.DevolveRegistoUnico(new DateTime(2031, 10, 5)).teDescricao;
                var semFeriado = logic.DevolveRegistoUnico(new DateTime(2031, 10, 6)) == null;
                var apaga = logic.ApagaRegisto(id, out _) && !logic.ApagaRegisto(id, out _);
                return (porData, dezembro, dia, semFeriado, dup == 0 && erro.Contains("Duplicate"), ok, apaga);
            });
            Assert.Equal("Dia de Natal", natal);
            Assert.Equal("8,25", intervalo);
            Assert.Equal("Implantação da República", unico);
            Assert.True(nenhum);
            Assert.True(repetido);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbFeriados WHERE YEAR(dhData_Feriado) = 2031"));
        }

        [Fact]
        public void PeriodosCriadosAtualizadosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbPeriodos WHERE teDescricao LIKE 'Z9%'");
            var (lido, atualizado, apagado, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbPeriodos_Logic();
                var id = logic.AdicionaRegisto(new tbPeriodos_Model { teDescricao = "Z9 Manhã", dhData_Inicio = new DateTime(2026, 1, 1, 9, 0, 0), dhData_Fim = new DateTime(2026, 1, 1, 13, 0, 0) }, out _);
                var ok = logic.AtualizaRegisto(new tbPeriodos_Model { inCodigo = id, teDescricao = "Z9 Manhã", dhData_Inicio = new DateTime(2026, 1, 1, 8, 30, 0), dhData_Fim = new DateTime(2026, 1, 1, 13, 0, 0) }, out _);
                var inicio = logic.DevolveRegistos(id).Single().dhData_Inicio.ToString("HH:mm");
                var apaga = logic.ApagaRegisto(id, out _);
                logic.ApagaRegisto(id, out string erro);
                return (inicio, ok, apaga, erro == "O período " + id + " não existe.", logic.DevolveRegistos(id).Count);
            });
            Assert.Equal("08:30", lido);
            Assert.True(atualizado);
            Assert.True(apagado);
            Assert.True(inexistente);
            Assert.Equal(0, vazio);
        }

        [Fact]
        public void TempoNovoFechaOAbertoEDoisAbertosRecusados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTempos WHERE inFuncionario IN (981, 982, 983);" +
                "INSERT INTO tbTempos (inFuncionario, dhInicio, dhFim) VALUES (982, '2026-06-01 08:00', NULL), (982, '2026-06-01 09:00', NULL)");
            BaseDados.Executa("gestocponto", "DELETE FROM tbTempos WHERE inFuncionario = 981");
            var (primeiro, segundo, abertos, doDia, porInicio, recusado, mensagem, ponto) = AspNet.Executa(() =>
            {
                var logic = new tbTempos_Logic();
                var a = logic.AdicionaRegistos(new tbTempos_Model { inFuncionario = 981, dhInicio = new DateTime(2026, 6, 1, 8, 0, 0), teDocumento_Tipo = "OR", inDocumento_Numero = 31 }, out _);
                var b = logic.AdicionaRegistos(new tbTempos_Model { inFuncionario = 981, dhInicio = new DateTime(2026, 6, 2, 10, 30, 0), teDocumento_Tipo = "OR", inDocumento_Numero = 32 }, out _);
                var aberto = logic.DevolveRegistos(981, DateTime.MinValue, DateTime.MinValue, "", 0, true).Single();
                var dia = logic.DevolveRegistos(981, new DateTime(2026, 6, 2), new DateTime(2026, 6, 2), "", 0, false).Count;
                var inicio = logic.DevolveRegistosByDataInicio(981, new DateTime(2026, 6, 2), new DateTime(2026, 6, 2), "OR", 0, false).Single().inDocumento_Numero;
                aberto.inOcupacao = 4;
                logic.AlteraRegisto(aberto, out _);
                var r = logic.AdicionaRegistos(new tbTempos_Model { inFuncionario = 982, dhInicio = new DateTime(2026, 6, 1, 10, 0, 0) }, out string erro);
                var p = new tbTempos_Logic().OfiAdicionaRegistos(new tbTempos_Model { inFuncionario = 981, dhInicio = new DateTime(2026, 6, 3, 8, 0, 0) }, true, out _);
                return (a, b, aberto.inDocumento_Numero + ":" + aberto.dhFim.HasValue, dia, inicio, r, erro, p);
            });
            Assert.True(primeiro);
            Assert.True(segundo);
            Assert.Equal("32:False", abertos);
            Assert.Equal(2, doDia);
            Assert.Equal(32, porInicio);
            Assert.False(recusado);
            Assert.Equal("Erro Grave: Existe mais que um tempo para um funcionario!", mensagem);
            Assert.True(ponto);
            Assert.Equal("2026-06-02 10:30:00", Convert.ToDateTime(BaseDados.Escalar("gestoc", "SELECT dhFim FROM tbTempos WHERE inFuncionario = 981 AND inDocumento_Numero = 31")).ToString("yyyy-MM-dd HH:mm:ss"));
            Assert.Equal(4, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inOcupacao FROM tbTempos WHERE inFuncionario = 981 AND inDocumento_Numero = 32")));
            Assert.Equal(1L, BaseDados.Escalar("gestocponto", "SELECT COUNT(*) FROM tbTempos WHERE inFuncionario = 981"));
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbTempos WHERE inFuncionario = 982"));
        }

        [Fact]
        public void HorasTrabalhadasPorDocumento()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTempos WHERE inFuncionario IN (991, 992);" +
                "INSERT INTO tbTempos (inFuncionario, dhInicio, dhFim, teDocumento_Tipo, inDocumento_Numero) VALUES " +
                "(991, '2026-06-01 08:00', '2026-06-01 09:30', 'OR', 99101), (991, '2026-06-01 10:00', '2026-06-01 11:00', 'OR', 99101)," +
                "(992, '2026-06-01 08:00', '2026-06-01 08:45', 'OR', 99101), (991, '2026-06-01 11:00', '2026-06-01 12:00', 'OR', 99102)," +
                "(991, '2026-06-01 12:00', NULL, 'OR', 99103)");
            var (horas, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbTemposHorasTrabalhadas_Logic();
                return (string.Join(",", logic.DevolveRegistos(new List<int> { 99101, 99102, 99103 }).Select(h => h.inDocumento_Numero + "/" + h.inFuncionario + "=" + h.nuHoras.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))),
                    logic.DevolveRegistos(new List<int> { 99199 }).Count);
            });
            Assert.Equal("99101/991=2.50,99101/992=0.75,99102/991=1.00", horas);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void OcupacoesLidasEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTempos_Ocupacoes WHERE inCodigo IN (9981, 9982); INSERT INTO tbTempos_Ocupacoes VALUES (9981, 'Z9 Reparação', 1), (9982, 'Z9 Limpeza', 1)");
            var (alterada, inexistente, lida, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbTempos_Ocupacoes_Logic();
                var ok = logic.AlteraRegistos(new tbTempos_Ocupacoes_Model { inCodigo = 9982, teDescricao = "Z9 Limpeza da oficina", loProdutiva = false }, out _);
                logic.AlteraRegistos(new tbTempos_Ocupacoes_Model { inCodigo = 9989, teDescricao = "Z9" }, out string erro);
                var o = logic.DevolveRegistos(9982).Single();
                return (ok, erro, o.teDescricao + ":" + o.loProdutiva, logic.DevolveRegistos(9989).Count);
            });
            Assert.True(alterada);
            Assert.Equal("A ocupação 9989 não existe.", inexistente);
            Assert.Equal("Z9 Limpeza da oficina:False", lida);
            Assert.Equal(0, vazio);
        }

        [Fact]
        public void MotivosDaOcupacaoCriadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTempos_Ocupacoes_Motivos WHERE inOcupacao IN (9991, 9992)");
            var (motivos, alterado, apagado, inexistente, vazio) = AspNet.Executa(() =>
            {
                var logic = new tbTempos_Ocupacoes_Motivos_Logic();
                var id = logic.AdicionaRegisto(new tbTempos_Ocupacoes_Motivos_Model { inOcupacao = 9991, teDescricao = "Espera de peças" }, out _);
                logic.AdicionaRegisto(new tbTempos_Ocupacoes_Motivos_Model { inOcupacao = 9991, teDescricao = "Avaria de equipamento" }, out _);
                var ok = logic.AlteraRegisto(new tbTempos_Ocupacoes_Motivos_Model { inCodigo = id, inOcupacao = 9991, teDescricao = "Espera de peças do fornecedor" }, out _);
                var lista = string.Join(",", logic.DevolveRegistos(9991).Select(m => m.teDescricao));
                var apaga = logic.ApagaRegisto(id, out _);
                logic.ApagaRegisto(id, out string erro);
                return (lista, ok, apaga, erro == "O motivo " + id + " não existe.", logic.DevolveRegistos(9992).Count);
            });
            Assert.Equal("Avaria de equipamento,Espera de peças do fornecedor", motivos);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.True(inexistente);
            Assert.Equal(0, vazio);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbTempos_Ocupacoes_Motivos WHERE inOcupacao = 9991"));
        }
    }
}
