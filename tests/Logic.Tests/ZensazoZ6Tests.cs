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
    /// src/Zensazo group Z6: catalogues, web catalogue definitions, standard families and web publications.
    /// Rows in the 96xxx range (articles, families) and code 'Z6%'.
    /// </summary>
    public class ZensazoZ6Tests
    {
        [Fact]
        public void ImagensDoArtigoAdicionadasRepetidaRecusadaEApagada()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_ArtigosImagens WHERE inArtigo BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbWebS_ArtigosImagens (inArtigo, inOrdem, teCaminho) VALUES (96001, 2, 'b.jpg'), (96002, 1, 'x.jpg')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_ArtigosImagens_Logic();
                var novo = logic.AdicionaRegisto(new tbWebS_ArtigosImagens_Model { inArtigo = 96001, inOrdem = 1, teCaminho = "a.jpg", dhData = new DateTime(2026, 5, 1), teUtilizador = "z6" }, out _);
                var repetida = logic.AdicionaRegisto(new tbWebS_ArtigosImagens_Model { inArtigo = 96001, inOrdem = 2, teCaminho = "c.jpg" }, out string mensagemRepetida);
                var caminhos = string.Join(",", logic.DevolveRegistos(96001).Select(i => i.teCaminho));
                var todas = logic.DevolveRegistos().Count(i => i.inArtigo >= 96000 && i.inArtigo <= 96999);
                var apagada = logic.ApagaRegisto(96001, 2, out _);
                var inexistente = logic.ApagaRegisto(96001, 2, out string mensagemInexistente);
                return (novo, repetida, mensagemRepetida, caminhos, todas, apagada, (inexistente, mensagemInexistente, logic.DevolveRegistos(96999).Count));
            });
            Assert.True(r.Item1);
            Assert.False(r.Item2);
            Assert.Contains("Duplicate", r.Item3);
            Assert.Equal("a.jpg,b.jpg", r.Item4);
            Assert.Equal(3, r.Item5);
            Assert.True(r.Item6);
            Assert.False(r.Item7.Item1);
            Assert.Equal("A imagem 2 do artigo 96001 não existe.", r.Item7.Item2);
            Assert.Equal(0, r.Item7.Item3);
            Assert.Equal("z6", BaseDados.Escalar("gestoc", "SELECT teUtilizador FROM tbWebS_ArtigosImagens WHERE inArtigo = 96001 AND inOrdem = 1"));
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebS_ArtigosImagens WHERE inArtigo = 96001"));
        }

        [Fact]
        public void AplicacoesDoArtigoCriadasAlteradasApagadasECampos()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_CatalogosArtigos WHERE inArtigo BETWEEN 96000 AND 96999");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_CatalogosArtigos_Logic();
                logic.AdicionaRegisto(new tbWebS_CatalogosArtigos_Model { inArtigo = 96011, teCampo1 = "Z6 Renault", teCampo2 = "Clio", teCampo20 = "1.5 dCi", teMatricula = "AA-00-01", nuStock = 2 }, out _);
                logic.AdicionaRegisto(new tbWebS_CatalogosArtigos_Model { inArtigo = 96011, teCampo1 = "Z6 Renault", teCampo2 = "Megane", nuStock = 1 }, out _);
                logic.AdicionaRegisto(new tbWebS_CatalogosArtigos_Model { inArtigo = 96012, teCampo1 = "Z6 Seat", teCampo2 = "Ibiza", nuStock = 1 }, out _);
                var doArtigo = logic.DevolveRegistos(96011);
                var aplicacao = doArtigo.First();
                aplicacao.nuStock = 5;
                var alterada = logic.AtualizaRegisto(aplicacao, out _);
                var apagada = logic.ApagaRegisto(doArtigo.Last().inCodigo, out _);
                var inexistente = logic.ApagaRegisto(doArtigo.Last().inCodigo, out string mensagem);
                var dosDois = string.Join(",", logic.DevolveRegistos(new List<int> { 96011, 96012 }).Select(a => a.teCampo2));
                var campo1 = string.Join(",", logic.DevolveCampo1().Where(c => c.StartsWith("Z6")));
                return (doArtigo.Count, alterada, apagada, (inexistente, mensagem), dosDois, campo1,
                    (string.Join(",", logic.DevolveCampo2("Z6 Renault")), logic.DevolveRegistos().Count(a => a.inArtigo == 96012), logic.DevolveRegistos(new List<int>()).Count));
            });
            Assert.Equal(2, r.Item1);
            Assert.True(r.Item2);
            Assert.True(r.Item3);
            Assert.False(r.Item4.Item1);
            Assert.StartsWith("A aplicação ", r.Item4.Item2);
            Assert.Equal("Clio,Ibiza", r.Item5);
            Assert.Equal("Z6 Renault,Z6 Seat", r.Item6);
            Assert.Equal("Clio", r.Item7.Item1);
            Assert.Equal(1, r.Item7.Item2);
            Assert.Equal(0, r.Item7.Item3);
            Assert.Equal(5m, BaseDados.Escalar("gestoc", "SELECT nuStock FROM tbWebS_CatalogosArtigos WHERE inArtigo = 96011"));
            Assert.Equal("1.5 dCi", BaseDados.Escalar("gestoc", "SELECT teCampo20 FROM tbWebS_CatalogosArtigos WHERE inArtigo = 96011"));
        }

        [Fact]
        public void DefinicoesDoCatalogoEContador()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_CatalogosDefinicoes WHERE inFamilia BETWEEN 960 AND 969 OR (inFamilia = 1 AND inSubFamilia = 117);" +
                "INSERT INTO tbWebS_CatalogosDefinicoes (inFamilia, inSubFamilia, inContador, loEbay) VALUES (960, 2, 0, 1), (961, 1, 0, 0), (1, 117, 10, 0)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_CatalogosDefinicoes_Logic();
                var nova = logic.AdicionaRegisto(new tbWebS_CatalogosDefinicoes_Model { inFamilia = 960, inSubFamilia = 1, inPeso = 3, loStd = true, teDescricaoStd = "Motor" }, out _);
                var repetida = logic.AdicionaRegisto(new tbWebS_CatalogosDefinicoes_Model { inFamilia = 960, inSubFamilia = 1 }, out string mensagemRepetida);
                var definicao = logic.DevolveRegisto(960, 1);
                definicao.loCustoJusto = true;
                var alterada = logic.AtualizaRegisto(definicao, out _);
                var contador = logic.AlteraContador(960, 1, out _);
                var contador117 = logic.AlteraContador(1, 5, out _);
                var semDefinicao = logic.AlteraContador(969, 9, out string mensagemContador);
                var daFamilia = string.Join(",", logic.DevolveRegistos(960, 0).Select(d => d.inSubFamilia));
                var pares = string.Join(",", logic.DevolveRegistos(new List<Tuple<int, int>> { Tuple.Create(960, 2), Tuple.Create(961, 1), Tuple.Create(969, 9) })
                    .Select(d => d.inFamilia + "/" + d.inSubFamilia));
                var apagada = logic.ApagaRegisto(961, 1, out _);
                return (nova, (repetida, mensagemRepetida), alterada, (contador, contador117, semDefinicao, mensagemContador), daFamilia, pares,
                    (apagada, logic.DevolveRegisto(961, 1) == null, logic.DevolveRegistos(969, 0).Count));
            });
            Assert.True(r.Item1);
            Assert.False(r.Item2.Item1);
            Assert.Contains("Duplicate", r.Item2.Item2);
            Assert.True(r.Item3);
            Assert.Equal((true, true, false, "A família 969 / subfamília 9 não tem definição."), r.Item4);
            Assert.Equal("1,2", r.Item5);
            Assert.Equal("960/2,961/1", r.Item6);
            Assert.Equal((true, true, 0), r.Item7);
            Assert.Equal("1|1|Motor|1", Convert.ToString(BaseDados.Escalar("gestoc",
                "SELECT CONCAT(inContador, '|', loCustoJusto, '|', teDescricaoStd, '|', loStd) FROM tbWebS_CatalogosDefinicoes WHERE inFamilia = 960 AND inSubFamilia = 1")));
            Assert.Equal(11, BaseDados.Escalar("gestoc", "SELECT inContador FROM tbWebS_CatalogosDefinicoes WHERE inFamilia = 1 AND inSubFamilia = 117"));
        }

        [Fact]
        public void FamiliasPadraoFiltradasPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_FamiliasStd WHERE inCodigo BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbWebS_FamiliasStd VALUES (96001,'Z6-MOT','Z6 Motor','ana'),(96002,'Z6-TRA','Z6 Transmissão','rui'),(96003,'Z6-MOT2','Z6 Motor auxiliar','ana')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_FamiliasStd_Logic();
                var motor = string.Join(",", logic.DevolveRegistos(0, "Z6 Motor", "", "", null, null, out int paginasMotor).Select(f => f.inCodigo));
                var codigo = logic.DevolveRegistos(0, "", "Z6-TRA", "", null, null, out _).Single().teDescricao;
                var pagina2 = string.Join(",", logic.DevolveRegistos(0, "Z6 ", "", "ana", 2, 1, out int paginasAna).Select(f => f.teCodigo));
                var porCodigo = logic.DevolveRegistos(96002, "", "", "", 1, 1, out _).Single().teCodigo;
                return (motor, paginasMotor, codigo, pagina2, paginasAna, porCodigo, logic.DevolveRegistos(0, "Z6 Travões", "", "", 1, 10, out int paginasNenhuma).Count + paginasNenhuma);
            });
            Assert.Equal(("96001,96003", 1, "Z6 Transmissão", "Z6-MOT2", 2, "Z6-TRA", 0), r);
        }

        [Fact]
        public void SubFamiliasPadraoDaFamiliaPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_SubFamiliasStd WHERE inCodigo BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbWebS_SubFamiliasStd VALUES (96101,96001,'Z6-BLO','Z6 Bloco','ana'),(96102,96001,'Z6-CAB','Z6 Cabeça','ana'),(96103,96002,'Z6-CAI','Z6 Caixa','rui')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_SubFamiliasStd_Logic();
                var daFamilia = string.Join(",", logic.DevolveRegistos(0, 96001, "", "", "", 1, 1, out int paginas).Select(s => s.teCodigo));
                var porCodigo = logic.DevolveRegistos(96103, 0, "", "", "", 1, 1, out _).Single().inFamiliaStd;
                var porDescricao = string.Join(",", logic.DevolveRegistos(0, 0, "Z6 Ca", "", "rui", null, null, out _).Select(s => s.inCodigo));
                return (daFamilia, paginas, porCodigo, porDescricao, logic.DevolveRegistos(0, 96009, "", "", "", null, null, out int nenhuma).Count + nenhuma);
            });
            Assert.Equal(("Z6-BLO", 2, 96002, "96103", 0), r);
        }

        [Fact]
        public void AssociacoesASubFamiliasPadrao()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_StdAssociacaoSubFamilias WHERE inFamilia BETWEEN 960 AND 969;" +
                "INSERT INTO tbWebS_StdAssociacaoSubFamilias VALUES (960, 1, 96101), (960, 2, 96101)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_StdAssociacaoSubFamilias_Logic();
                var nova = logic.AdicionaRegisto(new tbWebS_StdAssociacaoSubFamilias_Model { inFamilia = 961, inSubFamilia = 1, inSubFamiliaStd = 96102 }, out _);
                var repetida = logic.AdicionaRegisto(new tbWebS_StdAssociacaoSubFamilias_Model { inFamilia = 961, inSubFamilia = 1, inSubFamiliaStd = 96101 }, out string mensagem);
                var associada = logic.DevolveRegisto(961, 1).inSubFamiliaStd;
                var daPadrao = string.Join(",", logic.DevolveRegistos(96101, 0, 0).Select(a => a.inFamilia + "/" + a.inSubFamilia));
                var apagadas = logic.ApagaRegisto(96101, 960, 0, out _);
                var nenhuma = logic.ApagaRegisto(96101, 960, 0, out string mensagemNenhuma);
                return (nova, repetida, mensagem.Contains("Duplicate"), associada, daPadrao, apagadas, (nenhuma, mensagemNenhuma, logic.DevolveRegisto(960, 1) == null));
            });
            Assert.Equal((true, false, true, 96102, "960/1,960/2", true), (r.Item1, r.Item2, r.Item3, r.Item4, r.Item5, r.Item6));
            Assert.Equal((false, "A subfamília padrão 96101 não tem essa associação.", true), r.Item7);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWebS_StdAssociacaoSubFamilias WHERE inFamilia BETWEEN 960 AND 969"));
        }

        [Fact]
        public void PublicacoesLidasEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_Publicacoes WHERE inCodigo BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbWebS_Publicacoes VALUES (96001, 'Z6 StandVirtual', 1, 0), (96002, 'Z6 eBay', 3, 10)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_Publicacoes_Logic();
                var publicacao = logic.DevolveRegisto(96002);
                publicacao.moPercentagem = 12.5m;
                var alterada = logic.AtualizaRegisto(publicacao, out _);
                var inexistente = logic.AtualizaRegisto(new tbWebS_Publicacoes_Model { inCodigo = 96999, teDescricao = "x", inProtocolo = 1 }, out string mensagem);
                return (publicacao.teDescricao + "/" + publicacao.inProtocolo, alterada, inexistente, mensagem, logic.DevolveRegistos(0).Count(p => p.inCodigo >= 96000 && p.inCodigo <= 96999),
                    logic.DevolveRegistos(96001).Single().teDescricao, logic.DevolveRegisto(96999) == null);
            });
            Assert.Equal(("Z6 eBay/3", true, false, "A publicação 96999 não existe.", 2, "Z6 StandVirtual", true), r);
            Assert.Equal(12.5m, BaseDados.Escalar("gestoc", "SELECT moPercentagem FROM tbWebS_Publicacoes WHERE inCodigo = 96002"));
        }

        [Fact]
        public void ChavesDaPublicacaoLidasEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWebS_PublicacoesChaves WHERE inPublicacao BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbWebS_PublicacoesChaves VALUES (96001, 'link', 'http://a'), (96001, 'token', 't1'), (96002, 'link', 'http://b')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_PublicacoesChaves_Logic();
                var chaves = string.Join(",", logic.DevolveRegistos(96001, "").Select(c => c.teChave + "=" + c.teValor));
                var alterada = logic.AtualizaRegisto(new tbWebS_PublicacoesChaves_Model { inPublicacao = 96001, teChave = "token", teValor = "t2" }, out _);
                var inexistente = logic.AtualizaRegisto(new tbWebS_PublicacoesChaves_Model { inPublicacao = 96002, teChave = "token", teValor = "x" }, out string mensagem);
                return (chaves, logic.DevolveRegistos(96001, "token").Single().teValor, alterada, inexistente, mensagem, logic.DevolveRegistos(96009, "").Count);
            });
            Assert.Equal(("link=http://a,token=t1", "t2", true, false, "A publicação 96002 não tem a chave token.", 0), r);
        }

        [Fact]
        public void ArtigosAPublicarEARemoverPorCanal()
        {
            BaseDados.Executa("gestoc",
                "DELETE FROM tbArtigos WHERE inNumero BETWEEN 96000 AND 96999;" +
                "DELETE FROM tbWebS_CatalogosDefinicoes WHERE inFamilia BETWEEN 960 AND 969;" +
                "DELETE FROM tbWebS_ArtigosImagens WHERE inArtigo BETWEEN 96000 AND 96999;" +
                "DELETE FROM tbWebS_CatalogosArtigos WHERE inArtigo BETWEEN 96000 AND 96999;" +
                "DELETE FROM tbWebS_Publicacoes WHERE inCodigo BETWEEN 96000 AND 96999;" +
                "DELETE FROM tbWebS_PublicacoesArtigos WHERE inArtigo BETWEEN 96000 AND 96999;" +
                // 96201 engine (Std and eBay), 96202 gearbox (CustoJusto only), 96203 no images, 96204 no stock
                "INSERT INTO tbArtigos (inNumero, teReferencia, inFamilia, inSubFamilia) VALUES (96201,'Z6A',960,1),(96202,'Z6B',960,2),(96203,'Z6C',960,1),(96204,'Z6D',960,1);" +
                "INSERT INTO tbWebS_CatalogosDefinicoes (inFamilia, inSubFamilia, loStd, loCustoJusto, loEbay) VALUES (960,1,1,0,1),(960,2,0,1,0);" +
                "INSERT INTO tbWebS_ArtigosImagens (inArtigo, inOrdem, teCaminho) VALUES (96201,1,'a'),(96202,1,'b'),(96204,1,'d');" +
                "INSERT INTO tbWebS_CatalogosArtigos (inArtigo, nuStock) VALUES (96201,1),(96202,2),(96203,1),(96204,0);" +
                "INSERT INTO tbWebS_Publicacoes VALUES (96001,'Z6 Std',1,0),(96002,'Z6 CJ',2,0),(96003,'Z6 eBay',3,0);" +
                // 96201 already on eBay; 96202 on eBay, which its subfamily does not allow; 96204 on Std with no stock
                "INSERT INTO tbWebS_PublicacoesArtigos (inArtigo, inPublicacao, teCodigo) VALUES (96201,96003,'E1'),(96202,96003,'E2'),(96204,96001,'S4')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbWebS_PublicacoesArtigos_Logic();
                Func<List<int>, string> meus = l => string.Join(",", l.Where(a => a >= 96000 && a <= 96999));
                return (meus(logic.DevolveArtigoPublicarStd()) + "|" + meus(logic.DevolveArtigoPublicarCustoJusto()) + "|" + meus(logic.DevolveArtigoPublicarEbay()),
                    meus(logic.DevolveArtigosRemoverStd()) + "|" + meus(logic.DevolveArtigosRemoverCustoJusto()) + "|" + meus(logic.DevolveArtigosRemoverEbay()),
                    string.Join(",", logic.DevolveArtigoRemoverStock().Where(p => p.Item1 >= 96000 && p.Item1 <= 96999).Select(p => p.Item1 + "/" + p.Item2)),
                    string.Join(",", logic.DevolveRestigos(new List<int> { 96201, 96202, 96203 }).Select(p => p.teCodigo)),
                    logic.DevolveRestigos(96201).Single().inPublicacao, logic.DevolveRestigos(96203).Count);
            });
            Assert.Equal("96201|96202|", r.Item1);
            Assert.Equal("||96202", r.Item2);
            Assert.Equal("96204/96001", r.Item3);
            Assert.Equal("E1,E2", r.Item4);
            Assert.Equal(96003, r.Item5);
            Assert.Equal(0, r.Item6);
        }

        [Fact]
        public void CatalogosPorReferencias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCatalogos WHERE inCodigo BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbCatalogos VALUES (96001,'Z6 Renault','Clio','1.5','','', 'Clio 1.5'),(96002,'Z6 Renault','Clio','1.2','','','Clio 1.2'),(96003,'Z6 Renault','Megane','1.5','','','Megane')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCatalogos_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Z6 Renault", "Clio", "", "", "").Select(c => c.inCodigo)),
                    string.Join(",", logic.DevolveRegistos(0, "Z6 Renault", "", "1.5", "", "").Select(c => c.teDescricao)),
                    logic.DevolveRegistos(96002, "", "", "", "", "").Single().teReferencia3,
                    logic.DevolveRegistos(0, "Z6 Renault", "Twingo", "", "", "").Count);
            });
            Assert.Equal(("96002,96001", "Clio 1.5,Megane", "1.2", 0), r);
        }

        [Fact]
        public void CatalogacaoPorCatalogoEArtigo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCatalogacao WHERE inCatalogo BETWEEN 96000 AND 96999;" +
                "INSERT INTO tbCatalogacao VALUES (96001, 96201), (96001, 96202), (96002, 96201)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCatalogacao_Logic();
                return (string.Join(",", logic.DevolveRegistos(96001, 0).Select(c => c.inArtigo)),
                    string.Join(",", logic.DevolveRegistos(0, 96201).Where(c => c.inCatalogo >= 96000).Select(c => c.inCatalogo)),
                    logic.DevolveRegistos(96002, 96201).Count, logic.DevolveRegistos(96002, 96202).Count);
            });
            Assert.Equal(("96201,96202", "96001,96002", 1, 0), r);
        }

        [Fact]
        public void CategoriasFiltradasPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCategorias WHERE teCodigo LIKE 'Z6%';" +
                "INSERT INTO tbCategorias VALUES ('Z6A','Z6 Oficinas'),('Z6B','Z6 Revenda'),('Z6C','Z6 Oficinas Norte')");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCategorias_Logic();
                return (string.Join(",", logic.DevolveRegistos("", "Z6 Oficinas", null, null).Select(c => c.teCodigo)),
                    logic.DevolveRegistos("Z6B", "", null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos("", "Z6 ", 2, 2).Select(c => c.teCodigo)),
                    logic.DevolveRegistos("", "Z6 Particulares", 1, 10).Count);
            });
            Assert.Equal(("Z6A,Z6C", "Z6 Revenda", "Z6B", 0), r);
        }

        [Fact]
        public void ObjetivosDaFilialCriadosRecusadosAlteradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFiliais_Objetivos WHERE inAno = 2096");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbFiliais_Objetivos_Logic();
                var geral = logic.AdicionaRegisto(new tbFiliais_Objetivos_Model { byFilial = 1, inAno = 2096, inMes = 1, moValor = 10000 }, out _);
                var daFamilia = logic.AdicionaRegisto(new tbFiliais_Objetivos_Model { byFilial = 1, inAno = 2096, inMes = 1, inFamilia = 960, nuQuantidade = 50 }, out _);
                var semDados = logic.AdicionaRegisto(new tbFiliais_Objetivos_Model { inMes = 2 }, out string mensagem);
                var semValor = logic.AdicionaRegisto(new tbFiliais_Objetivos_Model { byFilial = 1, inAno = 2096, inMes = 2, inMarca = 3 }, out string mensagemValor);
                var objetivo = logic.DevolveTodos(0).Single(o => o.inAno == 2096 && o.inFamilia == 960);
                objetivo.nuQuantidade = 60;
                var alterado = logic.AlteraRegisto(objetivo, out _);
                var lido = logic.DevolveTodos(objetivo.inCodigo).Single().nuQuantidade;
                var apagado = logic.ApagaRegisto(objetivo, out _);
                var inexistente = logic.ApagaRegisto(objetivo, out string mensagemApaga);
                return (geral && daFamilia, (semDados, mensagem), (semValor, mensagemValor), alterado, lido, apagado, (inexistente, mensagemApaga.StartsWith("O objetivo ")));
            });
            Assert.True(r.Item1);
            Assert.Equal((false, "Preencha Filial.Preencha Ano.Preencha Valor."), r.Item2);
            Assert.Equal((false, "Preencha Valor ou Quantidade"), r.Item3);
            Assert.True(r.Item4);
            Assert.Equal(60m, r.Item5);
            Assert.True(r.Item6);
            Assert.Equal((false, true), r.Item7);
            Assert.Equal("1|1|10000.00", Convert.ToString(BaseDados.Escalar("gestoc",
                "SELECT CONCAT(COUNT(*), '|', MIN(byFilial), '|', MIN(moValor)) FROM tbFiliais_Objetivos WHERE inAno = 2096")));
        }
    }
}
