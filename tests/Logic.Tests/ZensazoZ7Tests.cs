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
    /// src/Zensazo, group Z7: vehicles, their brands, models and series, alerts, warranties, images, parts,
    /// and the web fleet's brands, models and series.
    /// </summary>
    public class ZensazoZ7Tests
    {
        [Fact]
        public void ViaturasCriadasProcuradasAlteradasInativadasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas WHERE teMatricula LIKE 'Z7-%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Logic();
                logic.NovaViatura(new tbViaturas_Model { teMatricula = "Z7-00-01", teMarca = "Renault", teModelo = "Clio", inProprietario = 9701, teNome = "Rui",
                    teContacto = "910000001", dhData_Livrete = new DateTime(2020, 5, 4) }, out _);
                logic.NovaViatura(new tbViaturas_Model { teMatricula = "Z7-00-02", teMarca = "Renault", teModelo = "Megane", inProprietario = 9701, teNome = "Rui" }, out _);
                logic.NovaViatura(new tbViaturas_Model { teMatricula = "Z7-00-03", teMarca = "Opel", teModelo = "Corsa", teNome = "Ana" }, out _);
                var repetida = logic.NovaViatura(new tbViaturas_Model { teMatricula = "Z7-00-03" }, out string mensagemRepetida);
                var renault = logic.DevolveRegistos("", "Renault", "", "Z7-", 2, 1, null, out int totalRenault).Single();
                var doDono = logic.DevolveRegistosByProprietario(9701).Count;
                var viatura = logic.DevolveRegistos("Z7-00-01", 1, 10, out _).Single();
                viatura.teCor = "Azul";
                viatura.teNome = "Rui Silva";
                logic.UpdateViatura(viatura, out _);
                viatura.teCor = "Verde";
                viatura.teNome = "Outro";
                logic.UpdateViatura_Zensazo(viatura, out _);
                var inativa = logic.Inativa_Viatura("Z7-00-02", out _);
                var ativas = string.Join(",", logic.DevolveRegistos("", "", "", "Z7-", null, null, false, out _).Select(v => v.teMatricula));
                var listas = string.Join("|", logic.DevolveViaturasAutocomplete("Z7-00")) + ";" + string.Join("|", logic.Viaturas_AutoCompleteMatricula("7-00-03"))
                    + ";" + logic.DevolveViaturaMatricula("Z7-00-03").teModelo + ";" + logic.DevolveDadosProprietarioByMatricula("Z7-00-01").teContacto
                    + ";" + string.Join("|", logic.DevolveViaturasSimplificado("Z7-", 1, 2, out int totalSimplificado).Select(v => v.teMatricula)) + ";" + totalSimplificado;
                var existe = logic.ExisteViatura("Z7-00-03", out string mensagemExiste) && logic.VerificaExisteRegisto("Z7-00-03") && !logic.VerificaExisteRegisto("Z7-99-99");
                var apagada = logic.ApagaViatura("Z7-00-03", out _) && !logic.ApagaViatura("Z7-00-03", out string mensagemApaga) && mensagemApaga.Contains("inexistente");
                return (repetida + ";" + (mensagemRepetida != ""), renault.teMatricula + ";" + totalRenault + ";" + doDono, inativa + ";" + ativas, listas,
                    existe + ";" + mensagemExiste, apagada, logic.DevolveRegistos("Z7-00-99", null, null, out _).Count);
            });
            Assert.Equal("False;True", r.Item1);
            Assert.Equal("Z7-00-02;2;2", r.Item2);
            Assert.Equal("True;Z7-00-01,Z7-00-03", r.Item3);
            Assert.Equal("Z7-00-01|Z7-00-03;Z7-00-03 - Opel Corsa;Corsa;910000001;Z7-00-01|Z7-00-02;3", r.Item4);
            Assert.Equal("True;A viatura Z7-00-03 já existe.", r.Item5);
            Assert.True(r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal("Verde|Rui Silva|2020-05-04", BaseDados.Escalar("gestoc", "SELECT CONCAT_WS('|', teCor, teNome, DATE(dhData_Livrete)) FROM tbViaturas WHERE teMatricula = 'Z7-00-01'"));
        }

        [Fact]
        public void AlertasAdicionadosProcuradosETratados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Alertas WHERE teMatricula LIKE 'Z7-%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Alertas_Logic();
                var primeiro = logic.AdicionaLinha(new tbViaturas_Alertas_Model { teMatricula = "Z7-00-01", teNatureza = "C", inCliente = 9701, loActivo = true, dhData = new DateTime(2026, 1, 1),
                    teResumo = "Travões" }, out _);
                logic.AdicionaLinhaV2(new tbViaturas_Alertas_Model { teMatricula = "Z7-00-01", teNatureza = "O", loActivo = true, dhData = new DateTime(2026, 1, 2), teResumo = "Encomenda",
                    teDocTipo = "OR", inDocNumero = 9702 }, out int idEncomenda, out _);
                logic.AdicionaLinhaV2(new tbViaturas_Alertas_Model { teMatricula = "Z7-00-02", teNatureza = "C", loActivo = true, dhData = new DateTime(2026, 1, 3), teResumo = "Pneus" },
                    out int idPneus, out _);
                var daViatura = string.Join(",", logic.DevolveRegistos("Z7-00-01", "", null, null).Select(a => a.teResumo));
                var doCliente = logic.DevolveRegistos("Z7-00-01", "C", 9701, true).Single().teResumo;
                var doDocumento = logic.DevolveRegistosTipoNrDoc("OR", 9702, true).Single().inCodigo == idEncomenda;
                var porIds = string.Join(",", logic.DevolveRegistosListaIds(new List<int> { idEncomenda, idPneus }).Select(a => a.teResumo));
                var tratado = logic.ColocaComoTratado(idPneus, out _);
                var inexistente = logic.ColocaComoTratado(-1, out string mensagem);
                return (primeiro, daViatura, doCliente, doDocumento, porIds, tratado + ";" + inexistente + ";" + mensagem,
                    logic.DevolveRegistos("Z7-00-02", "", null, true).Count + logic.DevolveRegistosListaIds(new List<int>()).Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("Encomenda,Travões", r.Item2);
            Assert.Equal("Travões", r.Item3);
            Assert.True(r.Item4);
            Assert.Equal("Pneus,Encomenda", r.Item5);
            Assert.Equal("True;False;Alerta inexistente: -1", r.Item6);
            Assert.Equal(0, r.Item7);
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbViaturas_Alertas WHERE teMatricula = 'Z7-00-02' AND loTratado = 1 AND loActivo = 0")));
        }

        [Fact]
        public void CilindradasCriadasFiltradasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Cilindradas WHERE teDescricao LIKE 'Z7%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Cilindradas_Logic();
                int id = logic.AdicionaRegisto(new tbViaturas_Cilindradas_Model { teDescricao = "Z7 1200", inArtigo = 9701 }, out _);
                logic.AdicionaRegisto(new tbViaturas_Cilindradas_Model { teDescricao = "Z7 1600", inArtigo = 9702 }, out _);
                var doArtigo = logic.DevolveRegistos(0, "Z7", 9702).Single().teDescricao;
                var cilindrada = logic.DevolveRegistos(id, "", 0).Single();
                cilindrada.teDescricao = "Z7 1250";
                var alterada = logic.AlteraRegisto(cilindrada, out _);
                var apagada = logic.ApagaRegisto(id, out _);
                var inexistente = logic.ApagaRegisto(id, out string mensagem);
                return (id > 0, doArtigo, alterada && apagada, inexistente + ";" + mensagem.StartsWith("Cilindrada inexistente"), logic.DevolveRegistos(0, "Z7 9", 0).Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("Z7 1600", r.Item2);
            Assert.True(r.Item3);
            Assert.Equal("False;True", r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.Equal("Z7 1600", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teDescricao) FROM tbViaturas_Cilindradas WHERE teDescricao LIKE 'Z7%'"));
        }

        [Fact]
        public void EstadosESituacoesFiltradosPaginadosEVazios()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Estados WHERE inCodigo BETWEEN 9701 AND 9709; DELETE FROM tbViaturas_Situacao WHERE inCodigo BETWEEN 9701 AND 9709;" +
                "INSERT INTO tbViaturas_Estados VALUES (9701,'Z7 Em reparação'),(9702,'Z7 Pronta'),(9703,'Z7 Em espera de peças');" +
                "INSERT INTO tbViaturas_Situacao VALUES (9701,'Z7 Nova'),(9702,'Z7 Usada'),(9703,'Z7 Abatida')");
            var r = AspNet.Executa(() =>
            {
                var estados = new tbViaturas_Estados_Logic();
                var situacoes = new tbViaturas_Situacao_Logic();
                return (string.Join(",", estados.DevolveRegistos(0, "Z7 Em").Select(e => e.inCodigo)), estados.DevolveRegistos(9702, "").Single().teDescricao,
                    estados.DevolveRegistos(0, "Z7 Vendida").Count, string.Join(",", situacoes.DevolveRegistos(0, "Z7", 2, 2).Select(s => s.teDescricao)),
                    situacoes.DevolveRegistos(9701, "", null, null).Single().teDescricao, situacoes.DevolveRegistos(0, "Z7 Roubada", 1, 10).Count);
            });
            Assert.Equal("9701,9703", r.Item1);
            Assert.Equal("Z7 Pronta", r.Item2);
            Assert.Equal(0, r.Item3);
            Assert.Equal("Z7 Abatida", r.Item4);
            Assert.Equal("Z7 Nova", r.Item5);
            Assert.Equal(0, r.Item6);
        }

        [Fact]
        public void GarantiasInseridasFiltradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Garantias WHERE teMatricula LIKE 'Z7-%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Garantias_Logic();
                var inserida = logic.InsereRegisto(new tbViaturas_Garantias_Model { teMatricula = "Z7-00-01", teEntidadeGarantiaDesignacao = "Z7 Seguradora Norte", teApolice = "A1",
                    dhData_Inicio = new DateTime(2026, 1, 1), dhData_Fim = new DateTime(2027, 1, 1) }, out _);
                logic.InsereRegisto(new tbViaturas_Garantias_Model { teMatricula = "Z7-00-02", teEntidadeGarantiaDesignacao = "Z7 Garantia Marca" }, out _);
                var recusada = logic.InsereRegisto(new tbViaturas_Garantias_Model { teMatricula = "Z7-00-03" }, out string mensagemRecusada);
                var norte = logic.DevolveRegistos("Seguradora Norte").Single(g => g.teMatricula.StartsWith("Z7-"));
                var apagada = logic.ApagaRegisto(norte, out _);
                var inexistente = logic.ApagaRegisto(norte, out string mensagem);
                return (inserida, norte.teApolice + ";" + norte.dhData_Fim.Year, recusada + ";" + (mensagemRecusada != ""), apagada + ";" + inexistente + ";" + mensagem.StartsWith("Garantia inexistente"),
                    logic.DevolveRegistos("Z7 Nenhuma").Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("A1;2027", r.Item2);
            Assert.Equal("False;True", r.Item3);
            Assert.Equal("True;False;True", r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.Equal("Z7-00-02", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teMatricula) FROM tbViaturas_Garantias WHERE teMatricula LIKE 'Z7-%'"));
        }

        [Fact]
        public void ImagensInseridasPorMarcaModeloSerieEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Imagens WHERE inMarca = 9701");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Imagens_Logic();
                int id = logic.InsereRegisto(new tbViaturas_Imagens_Model { inMarca = 9701, inModelo = 1, inSerie = 1, teDescricao = "Frente", teCaminho = "/img/z7a.jpg" }, out _);
                logic.InsereRegisto(new tbViaturas_Imagens_Model { inMarca = 9701, inModelo = 2, inSerie = 0, teDescricao = "Lado", teCaminho = "/img/z7b.jpg" }, out _);
                var recusada = logic.InsereRegisto(new tbViaturas_Imagens_Model { inMarca = 9701 }, out string mensagemRecusada);
                var daMarca = logic.DevolveRegistos(9701, 0, 0).Count;
                var daSerie = logic.DevolveRegistos(9701, 1, 1).Single().teCaminho;
                var apagada = logic.ApagaRegisto(new tbViaturas_Imagens_Model { inCodigo = id }, out _);
                return (id > 0, recusada + ";" + (mensagemRecusada != ""), daMarca, daSerie, apagada, logic.DevolveRegistos(9701, 3, 0).Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("0;True", r.Item2);
            Assert.Equal(2, r.Item3);
            Assert.Equal("/img/z7a.jpg", r.Item4);
            Assert.True(r.Item5);
            Assert.Equal(0, r.Item6);
            Assert.Equal("Lado", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teDescricao) FROM tbViaturas_Imagens WHERE inMarca = 9701"));
        }

        [Fact]
        public void MarcasCriadasPaginadasEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Marcas WHERE teDescricao LIKE 'Z7%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Marcas_Logic();
                int id = logic.NovaViatura_Marca(new tbViaturas_Marcas_Model { teDescricao = "Z7 Alfa" }, out _);
                logic.NovaViatura_Marca(new tbViaturas_Marcas_Model { teDescricao = "Z7 Beta" }, out _);
                logic.NovaViatura_Marca(new tbViaturas_Marcas_Model { teDescricao = "Z7 Gama" }, out _);
                int repetida = logic.NovaViatura_Marca(new tbViaturas_Marcas_Model { teDescricao = "Z7 Beta" }, out string mensagemRepetida);
                var pagina2 = string.Join(",", logic.DevolveRegistos(0, "Z7", 2, 2).Select(m => m.teDescricao));
                var alterada = logic.AtualizaViatura_Marca(new tbViaturas_Marcas_Model { inCodigo = id, teDescricao = "Z7 Alfa Romeo" }, out _);
                var inexistente = logic.AtualizaViatura_Marca(new tbViaturas_Marcas_Model { inCodigo = -1, teDescricao = "Z7 X" }, out string mensagem);
                return (id > 0, repetida + ";" + (mensagemRepetida != ""), pagina2, alterada + ";" + inexistente + ";" + mensagem, logic.DevolveRegistos(id, "", 0, 0).Single().teDescricao,
                    logic.DevolveRegistos(0, "Z7 Delta", 1, 10).Count);
            });
            Assert.True(r.Item1);
            Assert.Equal("0;True", r.Item2);
            Assert.Equal("Z7 Gama", r.Item3);
            Assert.Equal("True;False;Marca inexistente: -1", r.Item4);
            Assert.Equal("Z7 Alfa Romeo", r.Item5);
            Assert.Equal(0, r.Item6);
        }

        [Fact]
        public void ModelosDaMarcaCriadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Modelos WHERE inMarca IN (9701, 9702)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Modelos_Logic();
                int id = logic.NovoViatura_Modelo(new tbViaturas_Modelos_Model { inMarca = 9701, teDescricao = "Z7 Clio" }, out _);
                logic.NovoViatura_Modelo(new tbViaturas_Modelos_Model { inMarca = 9701, teDescricao = "Z7 Megane" }, out _);
                logic.NovoViatura_Modelo(new tbViaturas_Modelos_Model { inMarca = 9702, teDescricao = "Z7 Corsa" }, out _);
                var daMarca = string.Join(",", logic.DevolveRegistos(0, "Z7", 9701, 0, 0).Select(m => m.teDescricao));
                var pagina = string.Join(",", logic.DevolveRegistos(0, "Z7", 0, 1, 2).Select(m => m.teDescricao));
                var alterado = logic.AtualizaViatura_Modelo(new tbViaturas_Modelos_Model { inCodigo = id, inMarca = 9701, teDescricao = "Z7 Clio IV" }, out _);
                var apagado = logic.ApagaViatura_Modelo(id, out _);
                var inexistente = logic.ApagaViatura_Modelo(id, out string mensagem);
                return (daMarca, pagina, alterado && apagado, inexistente + ";" + mensagem.StartsWith("Modelo inexistente"), logic.DevolveRegistos(id, "", 0, 0, 0).Count);
            });
            Assert.Equal("Z7 Clio,Z7 Megane", r.Item1);
            Assert.Equal("Z7 Clio,Z7 Corsa", r.Item2);
            Assert.True(r.Item3);
            Assert.Equal("False;True", r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.Equal("Z7 Corsa,Z7 Megane", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teDescricao ORDER BY teDescricao) FROM tbViaturas_Modelos WHERE inMarca IN (9701, 9702)"));
        }

        [Fact]
        public void SeriesDoModeloCriadasAlteradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Modelos_Series WHERE inMarca = 9701");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Modelos_Series_Logic();
                int id = logic.NovoViatura_Modelo_Serie(new tbViaturas_Modelos_Series_Model { inMarca = 9701, inModelo = 1, teDescricao = "Z7 Fase 1" }, out _);
                logic.NovoViatura_Modelo_Serie(new tbViaturas_Modelos_Series_Model { inMarca = 9701, inModelo = 1, teDescricao = "Z7 Fase 2" }, out _);
                logic.NovoViatura_Modelo_Serie(new tbViaturas_Modelos_Series_Model { inMarca = 9701, inModelo = 2, teDescricao = "Z7 Fase 1" }, out _);
                var doModelo = string.Join(",", logic.DevolveRegistos(0, 9701, 1, "", 0, 0).Select(s => s.teDescricao));
                var fase1 = logic.DevolveRegistos(0, 9701, 0, "Fase 1", 1, 10).Count;
                var alterada = logic.AtualizaViatura_Modelo_Serie(new tbViaturas_Modelos_Series_Model { inCodigo = id, inMarca = 9701, inModelo = 1, teDescricao = "Z7 Fase 1b" }, out _);
                var apagada = logic.ApagaViatura_Modelo_Serie(id, out _);
                var inexistente = logic.ApagaViatura_Modelo_Serie(id, out string mensagem);
                return (doModelo, fase1, alterada && apagada, inexistente + ";" + mensagem.StartsWith("Série inexistente"), logic.DevolveRegistos(0, 9701, 3, "", 0, 0).Count);
            });
            Assert.Equal("Z7 Fase 1,Z7 Fase 2", r.Item1);
            Assert.Equal(2, r.Item2);
            Assert.True(r.Item3);
            Assert.Equal("False;True", r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.Equal(2L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbViaturas_Modelos_Series WHERE inMarca = 9701")));
        }

        [Fact]
        public void PecasDaViaturaAdicionadasEncontradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbViaturas_Pecas WHERE teMatricula LIKE 'Z7-%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbViaturas_Pecas_Logic();
                logic.AdicionaRegisto(new tbViaturas_Pecas_Model { teMatricula = "Z7-00-01", inArtigo = 9701, teDescricao = "Farol", teReferencia = "F1" }, out _, out int id);
                logic.AdicionaRegisto(new tbViaturas_Pecas_Model { teMatricula = "Z7-00-01", inArtigo = 9702, teDescricao = "Porta", teReferencia = "P1" }, out _, out _);
                var recusada = logic.AdicionaRegisto(new tbViaturas_Pecas_Model { inArtigo = 9703 }, out string mensagemRecusada, out int idRecusada);
                var daViatura = string.Join(",", logic.DevolveRegistos("Z7-00-01", 0).Select(p => p.teReferencia));
                var farol = logic.DevolveRegisto("Z7-00-01", 9701).inCodigo == id;
                var nenhuma = logic.DevolveRegisto("Z7-00-02", 9701) == null;
                var apagada = logic.ApagaRegisto(id, out _);
                var inexistente = logic.ApagaRegisto(id, out string mensagem);
                return (recusada + ";" + idRecusada + ";" + (mensagemRecusada != ""), daViatura, farol && nenhuma, apagada + ";" + inexistente + ";" + mensagem.StartsWith("Peça inexistente"));
            });
            Assert.Equal("False;0;True", r.Item1);
            Assert.Equal("F1,P1", r.Item2);
            Assert.True(r.Item3);
            Assert.Equal("True;False;True", r.Item4);
            Assert.Equal("P1", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(teReferencia) FROM tbViaturas_Pecas WHERE teMatricula LIKE 'Z7-%'"));
        }

        [Fact]
        public void MarcasModelosESeriesDaFrotaWeb()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebViaturas_Marcas WHERE teDescricao LIKE 'Z7%'; DELETE FROM tbWebViaturas_Modelos WHERE teDescricao LIKE 'Z7%';" +
                "DELETE FROM tbWebViaturas_Modelos_Series WHERE teDescricao LIKE 'Z7%'");
            var r = AspNet.Executa(() =>
            {
                var marcas = new tbWebViaturas_Marcas_Logic();
                int marca = marcas.NovaViatura_Marca(new tbWebViaturas_Marcas_Model { teDescricao = "Z7 Iveco" }, out _);
                marcas.NovaViatura_Marca(new tbWebViaturas_Marcas_Model { teDescricao = "Z7 Man" }, out _);
                int repetida = marcas.NovaViatura_Marca(new tbWebViaturas_Marcas_Model { teDescricao = "Z7 Man" }, out _);
                var marcaAlterada = marcas.AtualizaViatura_Marca(new tbWebViaturas_Marcas_Model { inCodigo = marca, teDescricao = "Z7 Iveco Daily" }, out _);
                var listaMarcas = string.Join(",", marcas.DevolveRegistos(0, "Z7", 1, 10).Select(m => m.teDescricao));

                var modelos = new tbWebViaturas_Modelos_Logic();
                int modelo = modelos.NovoViatura_Modelo(new tbWebViaturas_Modelos_Model { inMarca = marca, teDescricao = "Z7 35S" }, out _);
                int outroModelo = modelos.NovoViatura_Modelo(new tbWebViaturas_Modelos_Model { inMarca = marca, teDescricao = "Z7 50C" }, out _);
                modelos.AtualizaViatura_Modelo(new tbWebViaturas_Modelos_Model { inCodigo = modelo, inMarca = marca, teDescricao = "Z7 35S14" }, out _);
                var modeloApagado = modelos.ApagaViatura_Modelo(outroModelo, out _) && !modelos.ApagaViatura_Modelo(outroModelo, out _);
                var listaModelos = string.Join(",", modelos.DevolveRegistos(0, "", marca, 0, 0).Select(m => m.teDescricao));

                var series = new tbWebViaturas_Modelos_Series_Logic();
                int serie = series.NovoViatura_Modelo_Serie(new tbWebViaturas_Modelos_Series_Model { inMarca = marca, inModelo = modelo, teDescricao = "Z7 2014" }, out _);
                int outraSerie = series.NovoViatura_Modelo_Serie(new tbWebViaturas_Modelos_Series_Model { inMarca = marca, inModelo = modelo, teDescricao = "Z7 2019" }, out _);
                series.AtualizaViatura_Modelo_Serie(new tbWebViaturas_Modelos_Series_Model { inCodigo = serie, inMarca = marca, inModelo = modelo, teDescricao = "Z7 2014 E6" }, out _);
                var serieApagada = series.ApagaViatura_Modelo_Serie(outraSerie, out _) && !series.ApagaViatura_Modelo_Serie(outraSerie, out string mensagemSerie) && mensagemSerie.Contains("inexistente");
                var listaSeries = string.Join(",", series.DevolveRegistos(0, marca, modelo, "", 1, 10).Select(s => s.teDescricao));
                return (repetida + ";" + marcaAlterada + ";" + listaMarcas, modeloApagado + ";" + listaModelos, serieApagada + ";" + listaSeries,
                    marcas.DevolveRegistos(0, "Z7 Volvo", 1, 10).Count + series.DevolveRegistos(0, marca, outroModelo, "", 0, 0).Count);
            });
            Assert.Equal("0;True;Z7 Iveco Daily,Z7 Man", r.Item1);
            Assert.Equal("True;Z7 35S14", r.Item2);
            Assert.Equal("True;Z7 2014 E6", r.Item3);
            Assert.Equal(0, r.Item4);
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebViaturas_Modelos_Series WHERE teDescricao LIKE 'Z7%'")));
        }
    }
}
