using System;
using System.IO;
using System.Linq;
using Logic.Zensazo;
using Model.RececaoAtiva;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// Group Z8 of src/Zensazo: vehicle proposals (contents, states, SMS), dossiers, warranties,
    /// insurers, services, checklists and predefined tasks.
    /// </summary>
    public class ZensazoZ8Tests
    {
        [Fact]
        public void ActividadesFiltradasPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbActividades WHERE inCodigo BETWEEN 9800 AND 9899;" +
                "INSERT INTO tbActividades VALUES (9801,'Z8 Lavagem'),(9802,'Z8 Pintura'),(9803,'Z8 Lavagem motor')");
            var (lavagens, codigo, pagina2, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbActividades_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Z8 Lavagem", null, null).Select(a => a.inCodigo)),
                    logic.DevolveRegistos(9802, "", null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos(0, "Z8 ", 2, 2).Select(a => a.teDescricao)),
                    logic.DevolveRegistos(0, "Z8 Nada", 1, 10).Count);
            });
            Assert.Equal("9801,9803", lavagens);
            Assert.Equal("Z8 Pintura", codigo);
            Assert.Equal("Z8 Lavagem motor", pagina2);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void AvaliacoesFiltradasPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbAvaliacoes WHERE inCodigo BETWEEN 9800 AND 9899;" +
                "INSERT INTO tbAvaliacoes VALUES (9801,'Z8 Bom'),(9802,'Z8 Mau'),(9803,'Z8 Muito bom')");
            var (bons, codigo, pagina2, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbAvaliacoes_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "bom", null, null).Where(a => a.inCodigo >= 9800).Select(a => a.inCodigo)),
                    logic.DevolveRegistos(9802, "", null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos(0, "Z8 ", 2, 2).Select(a => a.teDescricao)),
                    logic.DevolveRegistos(9899, "", 1, 10).Count);
            });
            Assert.Equal("9801,9803", bons);
            Assert.Equal("Z8 Mau", codigo);
            Assert.Equal("Z8 Muito bom", pagina2);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void SeguradorasFiltradasPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbSeguradoras WHERE inCodigo BETWEEN 9800 AND 9899;" +
                "INSERT INTO tbSeguradoras VALUES (9801,'Z8 Seguros Norte'),(9802,'Z8 Mutua'),(9803,'Z8 Seguros Sul')");
            var (seguros, codigo, pagina1, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbSeguradoras_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Z8 Seguros", null, null).Select(s => s.inCodigo)),
                    logic.DevolveRegistos(9802, null, null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos(0, "Z8 ", 1, 2).Select(s => s.inCodigo)),
                    logic.DevolveRegistos(0, "Z8 Nenhuma", null, null).Count);
            });
            Assert.Equal("9801,9803", seguros);
            Assert.Equal("Z8 Mutua", codigo);
            Assert.Equal("9801,9802", pagina1);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void TiposDeServicoPorDesignacaoEId()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTipo_Servico WHERE inCodigo BETWEEN 9800 AND 9899;" +
                "INSERT INTO tbTipo_Servico VALUES (9801,'Z8 Mecanica'),(9802,'Z8 Chaparia'),(9803,'Z8 Mecanica rapida')");
            var (mecanica, codigo, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbTipo_Servico_Logic();
                return (string.Join(",", logic.DevolveRegistos("Z8 Mecanica", 0).Select(t => t.inCodigo)),
                    logic.DevolveRegistos("", 9802).Single().teDesignacao,
                    logic.DevolveRegistos("Z8 Pneus", 0).Count);
            });
            Assert.Equal("9801,9803", mecanica);
            Assert.Equal("Z8 Chaparia", codigo);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void ServicosDoCabecalhoComDesignacao()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbServicos_Efectuar WHERE inCodigo BETWEEN 9800 AND 9899; DELETE FROM tbCabecalhos_Servicos WHERE teDocumento_Tipo = 'Z8';" +
                "INSERT INTO tbServicos_Efectuar VALUES (9801,0,'Z8 Revisao'),(9802,0,'Z8 Travoes');" +
                "INSERT INTO tbCabecalhos_Servicos VALUES ('Z8',1,9801),('Z8',1,9802),('Z8',2,9802)");
            var (servicos, um, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbCabecalhos_Servicos_Logic();
                return (string.Join(",", logic.DevolveRegistos("Z8", 1, 0).Select(s => s.teDesignacao)),
                    logic.DevolveRegistos("Z8", 2, 0).Single().inServico,
                    logic.DevolveRegistos("Z8", 1, 9803).Count);
            });
            Assert.Equal("Z8 Revisao,Z8 Travoes", servicos);
            Assert.Equal(9802, um);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void ChecklistPartesCriadasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCabecalhos_checklist WHERE teDocumento_tipo = 'Z8'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCabecalhos_checklist_Logic();
                logic.AdicionaRegisto(new tbCabecalhos_checklist_Model { teDocumento_tipo = "Z8", inDocumento_Numero = 5, inParteViatura = 1, teObservacoes = "Risco" }, out _);
                logic.AdicionaRegisto(new tbCabecalhos_checklist_Model { teDocumento_tipo = "Z8", inDocumento_Numero = 5, inParteViatura = 2, teObservacoes = "Amolgadela" }, out _);
                var repetida = logic.AdicionaRegisto(new tbCabecalhos_checklist_Model { teDocumento_tipo = "Z8", inDocumento_Numero = 5, inParteViatura = 1 }, out string msgRepetida);
                var alterada = logic.AtualizaParteViaturaInfo(new tbCabecalhos_checklist_Model { teDocumento_tipo = "Z8", inDocumento_Numero = 5, inParteViatura = 2, teObservacoes = "Porta" }, out _);
                var apagada = logic.ApagaParteViatura(new tbCabecalhos_checklist_Model { teDocumento_tipo = "Z8", inDocumento_Numero = 5, inParteViatura = 1 }, out _);
                var inexistente = logic.AtualizaParteViaturaInfo(new tbCabecalhos_checklist_Model { teDocumento_tipo = "Z8", inDocumento_Numero = 5, inParteViatura = 9 }, out string msg);
                return (repetida, msgRepetida, alterada, apagada, inexistente, msg,
                    string.Join(",", logic.DevolveRegistos("Z8", 5, 0).Select(p => p.inParteViatura + ":" + p.teObservacoes)));
            });
            Assert.False(r.Item1);
            Assert.Contains("Duplicate", r.Item2);
            Assert.True(r.Item3);
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Contains("inexistente", r.Item6);
            Assert.Equal("2:Porta", r.Item7);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbCabecalhos_checklist WHERE teDocumento_tipo = 'Z8'"));
        }

        [Fact]
        public void DossierCriadoEProcurado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDossier WHERE teMatricula LIKE 'Z8-%'");
            var (novo, porDocumento, porMatricula, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbDossier_Logic();
                var id = logic.NovoDossier(new tbDossier_Model { teMatricula = "Z8-00-AA", teDocumento_Tipo = "OR", inDocumento_Numero = 9801, dhData = new DateTime(2026, 3, 2) }, out _);
                logic.NovoDossier(new tbDossier_Model { teMatricula = "Z8-00-BB", teDocumento_Tipo = "", inDocumento_Numero = 0, dhData = DateTime.Now }, out _);
                return (id, logic.DevolveRegistos(0, "OR", 9801, "").Single().inCodigo, logic.DevolveRegistos(0, "", 0, "Z8-00-BB").Single().teMatricula,
                    logic.DevolveRegistos(0, "OR", 9899, "").Count);
            });
            Assert.True(novo > 0);
            Assert.Equal(novo, porDocumento);
            Assert.Equal("Z8-00-BB", porMatricula);
            Assert.Equal(0, nenhum);
            Assert.Equal("2026-03-02", ((DateTime)BaseDados.Escalar("gestoc", "SELECT dhData FROM tbDossier WHERE inCodigo = " + novo)).ToString("yyyy-MM-dd"));
        }

        [Fact]
        public void ConteudoDeDossierCriadoProcuradoEApagado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDossier_Conteudo WHERE inDossier BETWEEN 980000 AND 980099");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbDossier_Conteudo_Logic();
                var foto = logic.NovoDossier_Conteudo(new tbDossier_Conteudo_Model { inDossier = 980001, inParte = 2, teChave = "/tmp/z8/a.jpg", teTipo = "D", teGrupo = "D", teOrigem = "RA", inProgenitor = 1 }, out _);
                logic.NovoDossier_Conteudo(new tbDossier_Conteudo_Model { inDossier = 980001, inParte = 3, teChave = "/tmp/z8/b.jpg", teTipo = "V", teGrupo = "V", teOrigem = "OF", inProgenitor = 1 }, out _);
                var daParte = logic.DevolveRegistos(0, 980001, 2, "RA").Single().teChave;
                var todos = logic.DevolveRegistos(0, 980001, 0, "").Count;
                var apagado = logic.ApagaDossier_Conteudo(foto, out string msgApagado);
                var outraVez = logic.ApagaDossier_Conteudo(foto, out string msg);
                return (foto > 0, daParte, todos, apagado, outraVez, msg, logic.DevolveRegistos(0, 980001, 0, "RA").Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("/tmp/z8/a.jpg", r.Item2);
            Assert.Equal(2, r.Item3);
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Equal("Não existem registos com este código.", r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbDossier_Conteudo WHERE inDossier = 980001"));
        }

        [Fact]
        public void EntidadesDeGarantiaCriadasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbEntidades_Garantias WHERE teDescricao LIKE 'Z8%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbEntidades_Garantias_Logic();
                var id = logic.AdicionaRegisto(new tbEntidades_Garantias_Model { teDescricao = "Z8 Marca" }, out _);
                var outra = logic.AdicionaRegisto(new tbEntidades_Garantias_Model { teDescricao = "Z8 Seguradora" }, out _);
                var alterada = logic.AtualizaRegisto(new tbEntidades_Garantias_Model { inCodigo = id, teDescricao = "Z8 Fabricante" }, out _);
                var lida = logic.DevolveRegistos(id).Single().teDescricao;
                var apagada = logic.ApagaRegisto(outra, out _);
                var inexistente = logic.AtualizaRegisto(new tbEntidades_Garantias_Model { inCodigo = outra, teDescricao = "x" }, out string msg);
                return (id > 0, alterada, lida, apagada, inexistente, msg, logic.DevolveRegistos(outra).Count);
            });
            Assert.True(r.Item1);
            Assert.True(r.Item2);
            Assert.Equal("Z8 Fabricante", r.Item3);
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Contains("inexistente", r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal("Z8 Fabricante", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teDescricao) FROM tbEntidades_Garantias WHERE teDescricao LIKE 'Z8%'"));
        }

        [Fact]
        public void ServicosAEfectuarCriadosFiltradosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbServicos_Efectuar WHERE teDesignacao LIKE 'Z8b%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbServicos_Efectuar_Logic();
                var oleo = logic.AdicionaRegisto(new tbServicos_Efectuar_Model { inGrupo = 98, teDesignacao = "Z8b Mudar oleo" }, out _);
                var filtro = logic.AdicionaRegisto(new tbServicos_Efectuar_Model { inGrupo = 98, teDesignacao = "Z8b Mudar filtro" }, out _);
                logic.AdicionaRegisto(new tbServicos_Efectuar_Model { inGrupo = 99, teDesignacao = "Z8b Alinhar direcao" }, out _);
                var doGrupo = string.Join(",", logic.DevolveRegistos(0, 98, "Z8b").Select(s => s.teDesignacao));
                var alterado = logic.AlteraRegisto(new tbServicos_Efectuar_Model { inCodigo = oleo, inGrupo = 99, teDesignacao = "Z8b Mudar oleo e filtro" }, out _);
                var apagado = logic.ApagaRegisto(filtro, out _);
                var inexistente = logic.ApagaRegisto(filtro, out string msg);
                return (doGrupo, alterado, apagado, inexistente, msg, string.Join(",", logic.DevolveRegistos(0, 99, "Z8b").Select(s => s.teDesignacao)),
                    logic.DevolveRegistos(0, 98, "Z8b").Count);
            });
            Assert.Equal("Z8b Mudar filtro,Z8b Mudar oleo", r.Item1);
            Assert.True(r.Item2);
            Assert.True(r.Item3);
            Assert.False(r.Item4);
            Assert.Contains("inexistente", r.Item5);
            Assert.Equal("Z8b Alinhar direcao,Z8b Mudar oleo e filtro", r.Item6);
            Assert.Equal(0, r.Item7);
        }

        [Fact]
        public void GruposDeServicosCriadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbServicos_Grupos WHERE teCodigo LIKE 'Z8%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbServicos_Grupos_Logic();
                var motor = logic.AdicionaRegisto(new tbServicos_Grupos_Model { teCodigo = "Z8MOT", teDesignacao = "Motor" }, out _);
                var travoes = logic.AdicionaRegisto(new tbServicos_Grupos_Model { teCodigo = "Z8TRV", teDesignacao = "Travoes" }, out _);
                var repetido = logic.AdicionaRegisto(new tbServicos_Grupos_Model { teCodigo = "Z8MOT", teDesignacao = "Outro" }, out string msgRepetido);
                var alterado = logic.AlteraRegisto(new tbServicos_Grupos_Model { inGrupo = travoes, teCodigo = "Z8TRV", teDesignacao = "Travoes e discos" }, out _);
                var lido = logic.DevolveRegistos(0, "Z8TRV", "").Single().teDesignacao;
                var apagado = logic.ApagaRegisto(motor, out _);
                return (motor > 0, repetido, msgRepetido, alterado, lido, apagado, logic.DevolveRegistos(motor, "", "").Count);
            });
            Assert.True(r.Item1);
            Assert.Equal(0, r.Item2);
            Assert.Contains("Duplicate", r.Item3);
            Assert.True(r.Item4);
            Assert.Equal("Travoes e discos", r.Item5);
            Assert.True(r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal("Z8TRV", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teCodigo) FROM tbServicos_Grupos WHERE teCodigo LIKE 'Z8%'"));
        }

        [Fact]
        public void TarefasPredefinidasComTempoEmHorasMinutosESegundos()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTarefas_Predefinidas WHERE teDescricao LIKE 'Z8%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbTarefas_Predefinidas_Logic();
                logic.AdicionaRegisto(new tbTarefas_Predefinidas_Model { teDescricao = "Z8 Revisao", nuTempo = 7384 }, out int revisao, out _);
                logic.AdicionaRegisto(new tbTarefas_Predefinidas_Model { teDescricao = "Z8 Lavagem", nuTempo = 900 }, out int lavagem, out _);
                logic.AdicionaRegisto(new tbTarefas_Predefinidas_Model { teDescricao = "Z8 Pneus", nuTempo = 1800 }, out _, out _);
                var t = logic.DevolveRegistos(revisao, "", null, null, out _).Single();
                var pagina2 = logic.DevolveRegistos(null, "Z8 ", 2, 2, out int total);
                var editada = logic.EditaRegisto(new tbTarefas_Predefinidas_Model { inCodigo = lavagem, teDescricao = "Z8 Lavagem completa", nuTempo = 1200 }, out _);
                var apagada = logic.ApagaRegisto(lavagem, out _);
                var inexistente = logic.EditaRegisto(new tbTarefas_Predefinidas_Model { inCodigo = lavagem, teDescricao = "x" }, out string msg);
                return ($"{t.Horas}:{t.Minutos}:{t.Segundos}", string.Join(",", pagina2.Select(x => x.teDescricao)), total, editada, apagada, inexistente, msg);
            });
            Assert.Equal("2:3:4", r.Item1);
            Assert.Equal("Z8 Revisao", r.Item2);
            Assert.Equal(3, r.Item3);
            Assert.True(r.Item4);
            Assert.True(r.Item5);
            Assert.False(r.Item6);
            Assert.Contains("inexistente", r.Item7);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbTarefas_Predefinidas WHERE teDescricao LIKE 'Z8 %'"));
        }

        [Fact]
        public void TarefasPredefinidasDosGruposAssociadasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTarefas_Predefinidas_Grupos WHERE inTarefa BETWEEN 9800 AND 9899; DELETE FROM tbTarefas_Predefinidas WHERE inCodigo BETWEEN 9800 AND 9899;" +
                "INSERT INTO tbTarefas_Predefinidas VALUES (9801,'Z8g Diagnostico',3725),(9802,'Z8g Limpeza',600)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbTarefas_Predefinidas_Grupos_Logic();
                logic.AdicionaRegisto(new tbTarefas_Predefinidas_Grupos_Model { inTarefa = 9801, inGrupo = 1 }, out _);
                logic.AdicionaRegisto(new tbTarefas_Predefinidas_Grupos_Model { inTarefa = 9801, inGrupo = 2 }, out _);
                logic.AdicionaRegisto(new tbTarefas_Predefinidas_Grupos_Model { inTarefa = 9802, inGrupo = 2 }, out _);
                var repetida = logic.AdicionaRegisto(new tbTarefas_Predefinidas_Grupos_Model { inTarefa = 9801, inGrupo = 1 }, out string msgRepetida);
                var t = logic.DevolveRegistos(9801, 1).Single();
                var doGrupo2 = string.Join(",", logic.DevolveRegistos(null, 2).Where(x => x.inTarefa >= 9800 && x.inTarefa < 9900).Select(x => x.teDescricao));
                var apagada = logic.ApagaRegisto(9802, 2, out _);
                var outraVez = logic.ApagaRegisto(9802, 2, out string msg);
                var daTarefa = logic.ApagaRegistoInTarefa(9801, out _);
                return ($"{t.Horas}:{t.Minutos}:{t.Segundos}", doGrupo2, repetida, msgRepetida, apagada, outraVez, (msg, daTarefa));
            });
            Assert.Equal("1:2:5", r.Item1);
            Assert.Equal("Z8g Diagnostico,Z8g Limpeza", r.Item2);
            Assert.False(r.Item3);
            Assert.Contains("Duplicate", r.Item4);
            Assert.True(r.Item5);
            Assert.False(r.Item6);
            Assert.Contains("inexistente", r.Item7.msg);
            Assert.True(r.Item7.daTarefa);
            Assert.Equal(0L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbTarefas_Predefinidas_Grupos WHERE inTarefa BETWEEN 9800 AND 9899"));
        }

        [Fact]
        public void PropostasCriadasFiltradasEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViatura_Propostas WHERE teDocumento_Tipo = 'Z8P'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViatura_Propostas_Logic();
                logic.NovaViatura_Propostas(new tbViatura_Propostas_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 1, inEstado = 1, dhData = new DateTime(2026, 2, 10),
                    teCliente_Nome = "Rui Costa", teCliente_Contribuinte = "500100200", teCliente_Contacto = "912000001", inMarca = 7, inModelo = 70, byFilial = 1, byVendedor = 3 }, out _);
                logic.NovaViatura_Propostas(new tbViatura_Propostas_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 2, inEstado = 1, dhData = new DateTime(2026, 3, 15),
                    teCliente_Nome = "Ana Costa", teCliente_Contribuinte = "500100300", inMarca = 8, byFilial = 2 }, out _);
                var repetida = logic.NovaViatura_Propostas(new tbViatura_Propostas_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 1 }, out string msgRepetida);
                var costas = logic.DevolveRegistos(0, "Z8P", 0, 0, 0, DateTime.MinValue, DateTime.MinValue, "Costa", "", "", 0, 0, 0, 0, 0);
                var marco = logic.DevolveRegistos(0, "Z8P", 0, 1, 10, new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), "", "", "", 0, 0, 0, 0, 0);
                var proposta = logic.DevolveRegistos(1, "Z8P", 0, 0, 0, DateTime.MinValue, DateTime.MinValue, "", "", "", 7, 70, 0, 1, 3).Single();
                proposta.inEstado = 2;
                var alterada = logic.AtualizaViatura_Propostas(proposta, out _);
                var inexistente = logic.AtualizaViatura_Propostas(new tbViatura_Propostas_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 9 }, out string msg);
                return (repetida, msgRepetida, string.Join(",", costas.Select(p => p.inDocumento_Numero)), string.Join(",", marco.Select(p => p.teCliente_Nome)),
                    alterada, inexistente, (msg, logic.DevolveRegistos(0, "Z8P", 2, 0, 0, DateTime.MinValue, DateTime.MinValue, "", "", "", 0, 0, 0, 0, 0).Single().teCliente_Nome,
                    logic.DevolveRegistos(0, "Z8P", 0, 0, 0, DateTime.MinValue, DateTime.MinValue, "", "500100999", "", 0, 0, 0, 0, 0).Count));
            });
            Assert.False(r.Item1);
            Assert.Contains("Duplicate", r.Item2);
            Assert.Equal("2,1", r.Item3);
            Assert.Equal("Ana Costa", r.Item4);
            Assert.True(r.Item5);
            Assert.False(r.Item6);
            Assert.Contains("inexistente", r.Item7.Item1);
            Assert.Equal("Rui Costa", r.Item7.Item2);
            Assert.Equal(0, r.Item7.Item3);
        }

        [Fact]
        public void FotosDePropostaGravadasNaPastaDosDossiersELidas()
        {
            var anterior = BaseDados.Escalar("gestoc", "SELECT teValor FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'") as string;
            if (Directory.Exists("/tmp/z8_dossiers")) Directory.Delete("/tmp/z8_dossiers", true);
            BaseDados.Executa("gestoc", "DELETE FROM tbViatura_Propostas WHERE teDocumento_Tipo = 'Z8F'; DELETE FROM tbViatura_Propostas_Conteudo WHERE teDocumento_Tipo = 'Z8F';" +
                "INSERT INTO tbViatura_Propostas (teDocumento_Tipo, inDocumento_Numero, dhData) VALUES ('Z8F', 41, NOW());" +
                "REPLACE INTO tbGlobais VALUES ('Viaturas;Dossiers;Pasta', '/tmp/z8_dossiers')");
            try
            {
                var r = AspNet.Executa(() =>
                {
                    var logic = new tbViatura_Propostas_Conteudo_Logic();
                    var primeira = logic.AdicionaFotosPropostas(new Foto_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 1, 2, 3 } }, 41, "Z8F", out string mensagem);
                    var segunda = logic.AdicionaFotosPropostas(new Foto_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 4, 5 } }, 41, "Z8F", out _);
                    var caminhos = logic.DevolveRegistos(0, 41, "Z8F").Select(c => c.teCaminho).ToList();
                    byte[] lidos;
                    using (var s = logic.DevolveFotoProposta(primeira, 0, ""))
                    {
                        lidos = new byte[10];
                        Array.Resize(ref lidos, s.Read(lidos, 0, 10));
                    }
                    string recusa;
                    try { logic.AdicionaFotosPropostas(new Foto_Model { TipoFicheiro = ".jpg", Bytes = new byte[1] }, 42, "Z8F", out _); recusa = ""; }
                    catch (ArgumentException e) { recusa = e.Message; }
                    var apagada = logic.ApagaRegisto(segunda, out _);
                    return (primeira > 0 && segunda > primeira, caminhos.Count, caminhos.All(c => c.Replace('\\', '/').StartsWith("/tmp/z8_dossiers/Propostas/41/41_")),
                        string.Join(",", lidos), recusa, apagada, logic.DevolveRegistos(0, 41, "Z8F").Count);
                });
                Assert.True(r.Item1);
                Assert.Equal(2, r.Item2);
                Assert.True(r.Item3);
                Assert.Equal("1,2,3", r.Item4);
                Assert.Contains("não existe", r.Item5);
                Assert.True(r.Item6);
                Assert.Equal(1, r.Item7);
                Assert.Equal(2, Directory.GetFiles("/tmp/z8_dossiers/Propostas/41").Length);
            }
            finally
            {
                BaseDados.Executa("gestoc", anterior == null ? "DELETE FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'"
                    : "UPDATE tbGlobais SET teValor = '" + anterior.Replace("'", "''") + "' WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'");
                if (Directory.Exists("/tmp/z8_dossiers")) Directory.Delete("/tmp/z8_dossiers", true);
            }
        }

        [Fact]
        public void EstadosDePropostaCriadosFiltradosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViatura_Propostas_Estados WHERE teDescricao LIKE 'Z8%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViatura_Propostas_Estados_Logic();
                var aberta = logic.AdicionaRegisto(new tbViatura_Propostas_Estados_Model { teDescricao = "Z8 Aberta", loInterno = false }, out _);
                var interna = logic.AdicionaRegisto(new tbViatura_Propostas_Estados_Model { teDescricao = "Z8 Em analise", loInterno = true }, out _);
                var internos = logic.DevolveRegistos(0, true).Where(e => e.teDescricao.StartsWith("Z8")).Select(e => e.inCodigo).ToList();
                var todos = logic.DevolveRegistos(0, null).Count(e => e.teDescricao.StartsWith("Z8"));
                var alterado = logic.AlteraRegisto(new tbViatura_Propostas_Estados_Model { inCodigo = aberta, teDescricao = "Z8 Aceite", loInterno = true }, out _);
                var apagado = logic.ApagaRegisto(interna, out _);
                var inexistente = logic.AlteraRegisto(new tbViatura_Propostas_Estados_Model { inCodigo = interna, teDescricao = "x" }, out string msg);
                return (internos.Single() == interna, todos, alterado, apagado, inexistente, msg, logic.DevolveRegistos(aberta, true).Single().teDescricao);
            });
            Assert.True(r.Item1);
            Assert.Equal(2, r.Item2);
            Assert.True(r.Item3);
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Contains("inexistente", r.Item6);
            Assert.Equal("Z8 Aceite", r.Item7);
        }

        [Fact]
        public void HistoricoDeEstadosDaProposta()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViatura_Propostas_Estados_Historico WHERE teDocumento_Tipo = 'Z8P'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViatura_Propostas_Estados_Historico_Logic();
                var nova = logic.NovaViatura_Propostas_Estados_Historico(new tbViatura_Propostas_Estados_Historico_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 7, inEstado = 1, dhData = new DateTime(2026, 1, 5) }, out _);
                logic.NovaViatura_Propostas_Estados_Historico(new tbViatura_Propostas_Estados_Historico_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 7, inEstado = 2, dhData = new DateTime(2026, 1, 9) }, out _);
                logic.NovaViatura_Propostas_Estados_Historico(new tbViatura_Propostas_Estados_Historico_Model { teDocumento_Tipo = "Z8P", inDocumento_Numero = 8, inEstado = 2, dhData = new DateTime(2026, 1, 9) }, out _);
                return (nova, string.Join(",", logic.DevolveRegistos(7, "Z8P", 0, 1, 10).Select(h => h.inEstado)),
                    string.Join(",", logic.DevolveRegistos(0, "Z8P", 2, 0, 0).Select(h => h.inDocumento_Numero)), logic.DevolveRegistos(9, "Z8P", 0, 0, 0).Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("1,2", r.Item2);
            Assert.Equal("7,8", r.Item3);
            Assert.Equal(0, r.Item4);
        }

        [Fact]
        public void SmsDePropostasCriadasFiltradasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Propostas_SMS WHERE inMotivo BETWEEN 9800 AND 9899");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Propostas_SMS_Logic();
                var a = logic.AdicionaRegisto(new tbViaturas_Propostas_SMS_Model { inMotivo = 9801, teMensagem = "Z8 Proposta pronta" }, out _);
                var b = logic.AdicionaRegisto(new tbViaturas_Propostas_SMS_Model { inMotivo = 9801, teMensagem = "Z8 Proposta aceite" }, out _);
                logic.AdicionaRegisto(new tbViaturas_Propostas_SMS_Model { inMotivo = 9802, teMensagem = "Z8 Viatura pronta" }, out _);
                var doMotivo = logic.DevolveRegistos(0, 9801, null, null).Count;
                var pagina2 = logic.DevolveRegistos(0, 9801, 2, 1).Single().inCodigo;
                var alterada = logic.AlteraRegisto(new tbViaturas_Propostas_SMS_Model { inCodigo = a, inMotivo = 9802, teMensagem = "Z8 Proposta enviada" }, out _);
                var apagada = logic.ApagaRegisto(b, out _);
                var inexistente = logic.ApagaRegisto(b, out string msg);
                return (doMotivo, pagina2 == b, alterada, apagada, inexistente, msg, logic.DevolveRegistos(0, 9801, 1, 10).Count);
            });
            Assert.Equal(2, r.Item1);
            Assert.True(r.Item2);
            Assert.True(r.Item3);
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Contains("inexistente", r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbViaturas_Propostas_SMS WHERE inMotivo = 9802"));
        }

        [Fact]
        public void MotivosDeSmsCriadosPaginadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Propostas_SMS_Motivos WHERE teDescricao LIKE 'Z8%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Propostas_SMS_Motivos_Logic();
                var pronta = logic.AdicionaRegisto(new tbViaturas_Propostas_SMS_Motivos_Model { teDescricao = "Z8 Proposta pronta" }, out _);
                var aceite = logic.AdicionaRegisto(new tbViaturas_Propostas_SMS_Motivos_Model { teDescricao = "Z8 Proposta aceite" }, out _);
                var lido = logic.DevolveRegistos(aceite, null, null).Single().teDescricao;
                var alterado = logic.AlteraRegisto(new tbViaturas_Propostas_SMS_Motivos_Model { inCodigo = pronta, teDescricao = "Z8 Pronta" }, out _);
                var apagado = logic.ApagaRegisto(aceite, out _);
                var inexistente = logic.AlteraRegisto(new tbViaturas_Propostas_SMS_Motivos_Model { inCodigo = aceite, teDescricao = "x" }, out string msg);
                return (lido, alterado, apagado, inexistente, msg, logic.DevolveRegistos(pronta, 1, 1).Single().teDescricao, logic.DevolveRegistos(aceite, 1, 10).Count);
            });
            Assert.Equal("Z8 Proposta aceite", r.Item1);
            Assert.True(r.Item2);
            Assert.True(r.Item3);
            Assert.False(r.Item4);
            Assert.Contains("inexistente", r.Item5);
            Assert.Equal("Z8 Pronta", r.Item6);
            Assert.Equal(0, r.Item7);
        }
    }
}
