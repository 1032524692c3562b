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
    /// src/Zensazo, group Z5: articles and their satellites, stock, families, brands, discounts,
    /// locations and classifications.
    /// </summary>
    public class ZensazoZ5Tests
    {
        [Fact]
        public void ArrumoCriadoAlteradoEApagado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos_Arrumo WHERE inArtigo = 9501");
            var (criado, stock, alterado, apagado, nenhum, recusado, mensagem) = AspNet.Executa(() =>
            {
                var logic = new tbArtigos_Arrumo_Logic();
                var ok = logic.AdicionaRegisto(new tbArtigos_Arrumo_Model { inArtigo = 9501, byArmazem = 1, inLocalizacao = 7, nuStock = 3, dhData_Alteracao = DateTime.Now }, out _);
                var alt = logic.AtualizaRegisto(new tbArtigos_Arrumo_Model { inArtigo = 9501, byArmazem = 1, inLocalizacao = 7, nuStock = 5, loPrincipal = true, dhData_Alteracao = DateTime.Now }, out _);
                var lido = logic.DevolveRegisto(9501, 1, 7).nuStock;
                var apg = logic.ApagaRegisto(new tbArtigos_Arrumo_Model { inArtigo = 9501, byArmazem = 1, inLocalizacao = 7 }, out _);
                var rec = logic.AtualizaRegisto(new tbArtigos_Arrumo_Model { inArtigo = 9501, byArmazem = 1, inLocalizacao = 7 }, out string msg);
                return (ok, lido, alt, apg, logic.DevolveRegisto(9501, 1, 7) == null, rec, msg);
            });
            Assert.True(criado);
            Assert.True(alterado);
            Assert.Equal(5m, stock);
            Assert.True(apagado);
            Assert.True(nenhum);
            Assert.False(recusado);
            Assert.Equal("Arrumo inexistente", mensagem);
        }

        [Fact]
        public void AssociadosERelacionadosDoArtigo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9501 AND 9503; DELETE FROM tbArtigos_Associados WHERE inArtigo = 9501;" +
                "DELETE FROM tbArtigos_Relacionados WHERE inArtigo = 9501;" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao) VALUES (9501,'Z5-A','Filtro'),(9502,'Z5-B','Junta'),(9503,'Z5-C','Anilha');" +
                "INSERT INTO tbArtigos_Associados (inArtigo, inArtigo_Associado, nuQuantidade) VALUES (9501,9502,2),(9501,9503,1);" +
                "INSERT INTO tbArtigos_Relacionados (inArtigo, inArtigo_Relacionado) VALUES (9501,9503)");
            var (associados, quantidade, relacionado, nenhum) = AspNet.Executa(() =>
            {
                var associadosLogic = new tbArtigos_Associados_Logic();
                var relacionadosLogic = new tbArtigos_Relacionados_Logic();
                var lista = associadosLogic.DevolveRegistos(9501);
                return (string.Join(",", lista.Select(a => a.teReferencia)), lista.First().nuQuantidade,
                    relacionadosLogic.DevolveRegistos(9501).Single().teDesignacao, associadosLogic.DevolveRegistos(9502).Count + relacionadosLogic.DevolveRegistos(9502).Count);
            });
            Assert.Equal("Z5-B,Z5-C", associados);
            Assert.Equal(2m, quantidade);
            Assert.Equal("Anilha", relacionado);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void CaracteristicasCriadasFiltradasEApagadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos_Caracteristicas WHERE inArtigo = 9501");
            var (novo, filtradas, apagado, recusado, mensagem) = AspNet.Executa(() =>
            {
                var logic = new tbArtigos_Caracteristicas_Logic();
                int id = logic.NovoRegisto(new tbArtigos_Caracteristicas_Model { inArtigo = 9501, teDescricao = "Diâmetro", teValor = "80 mm" }, out _);
                logic.NovoRegisto(new tbArtigos_Caracteristicas_Model { inArtigo = 9501, teDescricao = "Altura", teValor = "40 mm" }, out _);
                var lista = string.Join(",", logic.DevolveRegistos(0, 9501, "metro").Select(c => c.teValor));
                var apg = logic.ApagaRegisto(id, out _);
                var rec = logic.ApagaRegisto(id, out string msg);
                return (id, lista, apg, rec, msg);
            });
            Assert.True(novo > 0);
            Assert.Equal("80 mm", filtradas);
            Assert.True(apagado);
            Assert.False(recusado);
            Assert.Equal("Característica inexistente: " + novo, mensagem);
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbArtigos_Caracteristicas WHERE inArtigo = 9501")));
        }

        [Fact]
        public void ClassificacoesFiltradasPaginadasEAutoComplete()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos_Classificacoes; INSERT INTO tbArtigos_Classificacoes VALUES (1,'Novo'),(2,'Usado'),(3,'Recondicionado usado')");
            var (usados, pagina2, nenhuma, auto) = AspNet.Executa(() =>
            {
                var logic = new tbArtigos_Classificacoes_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Usado", null, null).Select(c => c.inCodigo)),
                    logic.DevolveRegistos(0, "", 2, 2).Single().teDescricao, logic.DevolveRegistos(0, "Partido", 1, 10).Count,
                    string.Join(",", logic.DevolveRegistosAutoComplete().Select(c => c.id + ":" + c.value)));
            });
            Assert.Equal("2,3", usados);
            Assert.Equal("Recondicionado usado", pagina2);
            Assert.Equal(0, nenhuma);
            Assert.Equal("1:Novo,3:Recondicionado usado,2:Usado", auto);
        }

        [Fact]
        public void GruposDeArtigosFiltradosPaginados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbArtigos_Grupos WHERE inCodigo BETWEEN 9501 AND 9503; INSERT INTO tbArtigos_Grupos VALUES (9501,'Z5 Travagem'),(9502,'Z5 Motor'),(9503,'Z5 Travagem pesados')");
            var (travagem, pagina2, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbArtigos_Grupos_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Z5 Travagem", null, null).Select(g => g.inCodigo)),
                    logic.DevolveRegistos(0, "Z5 ", 2, 2).Single().teDescricao, logic.DevolveRegistos(9599, "", 1, 10).Count);
            });
            Assert.Equal("9501,9503", travagem);
            Assert.Equal("Z5 Travagem pesados", pagina2);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void StocksCriadosAlteradosEApagadosPeloArtigo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbStocks WHERE inArtigo = 9501");
            var (criados, armazem2, alterado, recusado, apagado, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbStocks_Logic();
                bool a = logic.NovoRegisto(new tbStocks_Model { inArtigo = 9501, byArmazem = 1, nuStock = 4, teLocalizacao = "A1" }, out _);
                bool b = logic.NovoRegisto(new tbStocks_Model { inArtigo = 9501, byArmazem = 2, nuStock = 6, teLocalizacao = "B1" }, out _);
                var stock = logic.DevolveRegistos(9501, 2).Single();
                stock.nuStock += 1;
                bool alt = logic.AtualizaRegisto(stock, out _);
                bool rec = logic.AtualizaRegisto(new tbStocks_Model { inArtigo = 9501, byArmazem = 9 }, out string msg);
                int todos = logic.DevolveRegistos(9501, 0).Count;
                bool apg = logic.ApagaStocksPeloArtigo(9501, out _);
                return (a && b && todos == 2, stock.teLocalizacao, alt, rec ? "" : msg, apg, logic.DevolveRegistos(9501, 0).Count);
            });
            Assert.True(criados);
            Assert.Equal("B1", armazem2);
            Assert.True(alterado);
            Assert.Equal("Stock inexistente: artigo 9501, armazém 9", recusado);
            Assert.True(apagado);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void FamiliasPaginadasFiltradasPorGrupoEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFamilias WHERE inCodigo BETWEEN 9501 AND 9503; DELETE FROM tbArtigos WHERE inNumero BETWEEN 9521 AND 9523;" +
                "INSERT INTO tbFamilias (inCodigo, teDescricao) VALUES (9501,'Z5 Filtros'),(9502,'Z5 Óleos'),(9503,'Z5 Filtros ar');" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, inFamilia, inGrupo) VALUES (9521,'Z5-G1',9501,95),(9522,'Z5-G2',9502,95),(9523,'Z5-G3',9503,96)");
            var (filtros, paginas, inicio, grupo, alterado, recusado) = AspNet.Executa(() =>
            {
                var logic = new tbFamilias_Logic();
                var lista = string.Join(",", logic.DevolveRegistos("Z5 Filtros", 0, 1, 1, out int total).Select(f => f.inCodigo));
                var comeco = logic.DevolveRegistosFiltro("Z5 F", 0, null, null, out _).Count;
                var doGrupo = string.Join(",", logic.DevolveRegistosPorGrupoArtigo(95).Select(f => f.teDescricao));
                var alt = logic.AlteraRegisto(new tbFamilias_Model { inCodigo = 9502, teDescricao = "Z5 Lubrificantes" }, out _);
                logic.AlteraRegisto(new tbFamilias_Model { inCodigo = 9599, teDescricao = "x" }, out string msg);
                return (lista, total, comeco, doGrupo, alt, msg);
            });
            Assert.Equal("9501", filtros);
            Assert.Equal(2, paginas);
            Assert.Equal(2, inicio);
            Assert.Equal("Z5 Filtros,Z5 Óleos", grupo);
            Assert.True(alterado);
            Assert.Equal("Família inexistente: 9599", recusado);
            Assert.Equal("Z5 Lubrificantes", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbFamilias WHERE inCodigo = 9502"));
        }

        [Fact]
        public void SubFamiliasDaFamiliaPaginadasEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbSubFamilias WHERE inCodigo BETWEEN 9501 AND 9503;" +
                "INSERT INTO tbSubFamilias (inCodigo, teDescricao, inFamilia) VALUES (9501,'Z5 Óleo',9501),(9502,'Z5 Ar',9501),(9503,'Z5 Pólen',9502)");
            var (pagina2, paginas, nenhuma, alterado, recusado) = AspNet.Executa(() =>
            {
                var logic = new tbSubFamilias_Logic();
                var lista = logic.DevolveRegistos(0, "", 9501, 2, 1, out int total).Single().teDescricao;
                var vazia = logic.DevolveRegistos(0, "Travões", 9501, 1, 10, out int totalVazio).Count + totalVazio;
                var alt = logic.AlteraRegisto(new tbSubFamilias_Model { inCodigo = 9503, teDescricao = "Z5 Habitáculo", inFamilia = 9501 }, out _);
                logic.AlteraRegisto(new tbSubFamilias_Model { inCodigo = 9599, teDescricao = "x" }, out string msg);
                return (lista, total, vazia, alt, msg);
            });
            Assert.Equal("Z5 Ar", pagina2);
            Assert.Equal(2, paginas);
            Assert.Equal(0, nenhuma);
            Assert.True(alterado);
            Assert.Equal("Subfamília inexistente: 9599", recusado);
            Assert.Equal(9501L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT inFamilia FROM tbSubFamilias WHERE inCodigo = 9503")));
        }

        [Fact]
        public void MarcasCriadasFiltradasPorTecdocEAlteradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMarcas WHERE teDescricao LIKE 'Z5 %'");
            var (novo, tecdoc, porId, alterado, recusado, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbMarcas_Logic();
                int id = logic.AdicionaRegisto(new tbMarcas_Model { teDescricao = "Z5 Bosch", loTecdoc = true, inTecdoc = 95030 }, out _);
                logic.AdicionaRegisto(new tbMarcas_Model { teDescricao = "Z5 Genérica" }, out _);
                var comTecdoc = string.Join(",", logic.DevolveRegistos("Z5 ", 0, 1, 10, true).Select(m => m.teDescricao));
                var pelaTecdoc = logic.DevolveMarcaIdTecdoc(95030).inCodigo == id;
                var alt = logic.AlteraMarca(new tbMarcas_Model { inCodigo = id, teDescricao = "Z5 Robert Bosch", loTecdoc = true, inTecdoc = 95030 }, out _);
                logic.AlteraMarca(new tbMarcas_Model { inCodigo = -1, teDescricao = "x" }, out string msg);
                return (id, comTecdoc, pelaTecdoc, alt, msg, logic.DevolveMarcaIdTecdoc(95031) == null);
            });
            Assert.True(novo > 0);
            Assert.Equal("Z5 Bosch", tecdoc);
            Assert.True(porId);
            Assert.True(alterado);
            Assert.Equal("Marca inexistente: -1", recusado);
            Assert.True(nenhuma);
            Assert.Equal("Z5 Robert Bosch", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbMarcas WHERE inCodigo = " + novo));
        }

        [Fact]
        public void DescontosDaMarcaPeloCodigoInteiroOuContido()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMarcas_Descontos WHERE inMarca = 9501;" +
                "INSERT INTO tbMarcas_Descontos (inMarca, teCodigo, teDescricao, nuDesconto) VALUES (9501,'A1','Base',10),(9501,'A12','Extra',15),(9501,'B2','Outro',5)");
            var (inteiro, contido, pagina2, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbMarcas_Descontos_Logic();
                return (logic.DevolveRegistos("A1", 9501, null, null, null).Single().nuDesconto,
                    string.Join(",", logic.DevolveRegistos("A1", 9501, null, null, true).Select(d => d.teCodigo)),
                    logic.DevolveRegistos("", 9501, 2, 2, null).Single().teCodigo, logic.DevolveRegistos("C", 9501, 1, 10, true).Count);
            });
            Assert.Equal(10m, inteiro);
            Assert.Equal("A1,A12", contido);
            Assert.Equal("B2", pagina2);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void EscaloesDeDescontoPorQuantidade()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDescontos_Quantidade WHERE inDesconto IN (9501, 9502);" +
                "INSERT INTO tbDescontos_Quantidade (inDesconto, nuMinimo, nuMaximo, nuDesconto_Primeiro) VALUES (9501,10,99,20),(9501,1,9,0),(9502,5,9,2)");
            var (escaloes, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbDescontos_Quantidade_Logic();
                return (string.Join(";", logic.DevolveRegistos(9501).Select(d => d.nuMinimo + "-" + d.nuMaximo + "=" + d.nuDesconto_Primeiro)), logic.DevolveRegistos(9503).Count);
            });
            Assert.Equal("1-9=0;10-99=20", escaloes);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void DescontoDoClienteDaFamiliaOuNenhumEPelaQuantidade()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDescontos; DELETE FROM tbDescontos_Quantidade WHERE inDesconto = 9502;" +
                "INSERT INTO tbDescontos (inCodigo, inArtigo, inEntidade, inFamilia, tePreco_Tipo, nuDesconto, nuDesconto_Segundo) VALUES (9501,9501,9501,0,'1',10,0),(9502,0,0,9501,'2',5,0);" +
                "INSERT INTO tbDescontos_Quantidade (inDesconto, nuMinimo, nuMaximo, nuDesconto_Primeiro) VALUES (9502,10,99,20)");
            var (cliente, familia, revenda, nenhum, quantidade, regras) = AspNet.Executa(() =>
            {
                var logic = new tbDescontos_Logic();
                var artigo = new tbArtigos_Model { inNumero = 9501, inFamilia = 9501, moPreco_Venda = 100, moPreco_Revenda = 80 };
                var precoCliente = logic.ValidaDesconto(artigo, 9501, 0, "", out decimal descontoCliente, out _, out _);
                var precoFamilia = logic.ValidaDesconto(artigo, 0, 0, "", out _, out decimal baseFamilia, out _);
                var outro = new tbArtigos_Model { inNumero = 9599, inFamilia = 9599, moPreco_Venda = 50 };
                var semDesconto = logic.ValidaDesconto(outro, 0, 0, "", out decimal descontoNenhum, out _, out _);
                var porQuantidade = logic.ValidaDescontoPermiteMargemAltaPelaQuantidade(artigo, 0, 0, "", false, 10, out _, out _, out _);
                return (precoCliente + "/" + descontoCliente, precoFamilia, baseFamilia, semDesconto + "/" + descontoNenhum, porQuantidade, logic.DevolveRegistos().Count);
            });
            Assert.Equal("90/10", cliente.Replace(",", "."));
            Assert.Equal(76m, familia);
            Assert.Equal(80m, revenda);
            Assert.Equal("50/0", nenhum.Replace(",", "."));
            Assert.Equal(64m, quantidade);
            Assert.Equal(2, regras);
        }

        [Fact]
        public void LocalizacaoCriadaELidaERepetidaRecusada()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbLocalizacao WHERE teDescricao LIKE 'Z5-%'");
            var (criada, id, lida, repetida, mensagem, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbLocalizacao_Logic();
                var ok = logic.AdicionaRegisto(new tbLocalizacao_Model { teDescricao = "Z5-AA-00-01" }, out int novo, out _);
                var lidos = logic.DevolveRegistos("Z5-AA-00-01").Single().inCodigo;
                var rep = logic.AdicionaRegisto(new tbLocalizacao_Model { teDescricao = "Z5-AA-00-01" }, out int semId, out string msg);
                return (ok, novo, lidos, rep || semId != 0, msg, logic.DevolveRegistos("Z5-ZZ").Count);
            });
            Assert.True(criada);
            Assert.Equal(id, lida);
            Assert.False(repetida);
            Assert.Contains("Duplicate", mensagem);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void CodigosDeNomenclaturaCriadosFiltradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCodigo_Nomenclatura WHERE inArtigo IN (9501, 9502);" +
                "INSERT INTO tbCodigo_Nomenclatura (inArtigo, teCodigo, teDescricao) VALUES (9502,'87083010','Travões')");
            var (criado, filtrados, apagado, recusado) = AspNet.Executa(() =>
            {
                var logic = new tbCodigo_Nomenclatura_Logic();
                var ok = logic.NovoRegisto(new tbCodigo_Nomenclatura_Model { inArtigo = 9501, teCodigo = "84212300", teDescricao = "Filtros de óleo" }, out _);
                var lista = string.Join(",", logic.DevolveRegistos(0, "8421", "", 1, 10).Select(c => c.inArtigo));
                var apg = logic.ApagaRegisto(9501, out _);
                logic.ApagaRegisto(9501, out string msg);
                return (ok, lista, apg, msg);
            });
            Assert.True(criado);
            Assert.Equal("9501", filtrados);
            Assert.True(apagado);
            Assert.Equal("O artigo 9501 não tem código de nomenclatura.", recusado);
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbCodigo_Nomenclatura WHERE inArtigo = 9502")));
        }

        [Fact]
        public void NumerosOnuCriadosFiltradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbNumero_ONU WHERE inArtigo IN (9501, 9502);" +
                "INSERT INTO tbNumero_ONU (inArtigo, teCodigo, teDescricao) VALUES (9502,'UN1202','Gasóleo')");
            var (criado, filtrados, nenhum, apagado, recusado) = AspNet.Executa(() =>
            {
                var logic = new tbNumero_ONU_Logic();
                var ok = logic.NovoRegisto(new tbNumero_ONU_Model { inArtigo = 9501, teCodigo = "UN2794", teDescricao = "Baterias com ácido" }, out _);
                var lista = string.Join(",", logic.DevolveRegistos(9501, "", "ácido", null, null).Select(c => c.teCodigo));
                var vazia = logic.DevolveRegistos(9501, "UN1202", "", 1, 10).Count;
                var apg = logic.ApagaRegisto(9501, out _);
                logic.ApagaRegisto(9501, out string msg);
                return (ok, lista, vazia, apg, msg);
            });
            Assert.True(criado);
            Assert.Equal("UN2794", filtrados);
            Assert.Equal(0, nenhum);
            Assert.True(apagado);
            Assert.Equal("O artigo 9501 não tem número ONU.", recusado);
        }

        [Fact]
        public void TiposDeEtiquetaEMarcasDePneusFiltradosPaginados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbEtiquetas_Tipo; INSERT INTO tbEtiquetas_Tipo VALUES (1,'Prateleira'),(2,'Artigo'),(3,'Artigo pequeno');" +
                "DELETE FROM tbPneus_Marcas; INSERT INTO tbPneus_Marcas VALUES (1,'Michelin'),(2,'Continental'),(3,'Bridgestone')");
            var (etiquetas, etiquetaPagina2, pneu, pneusPagina3, nenhum) = AspNet.Executa(() =>
            {
                var etiquetasLogic = new tbEtiquetas_Tipo_Logic();
                var pneusLogic = new tbPneus_Marcas_Logic();
                return (string.Join(",", etiquetasLogic.DevolveRegistos(0, "Artigo", null, null).Select(e => e.byCodigo)), etiquetasLogic.DevolveRegistos(0, "", 2, 2).Single().teDescricao,
                    pneusLogic.DevolveRegistos(2, "", null, null).Single().teDescricao, pneusLogic.DevolveRegistos(0, "", 3, 1).Single().teDescricao,
                    etiquetasLogic.DevolveRegistos(0, "Palete", 1, 10).Count + pneusLogic.DevolveRegistos(0, "Pirelli", 1, 10).Count);
            });
            Assert.Equal("2,3", etiquetas);
            Assert.Equal("Artigo pequeno", etiquetaPagina2);
            Assert.Equal("Continental", pneu);
            Assert.Equal("Bridgestone", pneusPagina3);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void TiposDeVidroFiltrados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbVidros_Tipos; INSERT INTO tbVidros_Tipos VALUES ('PB','Para-brisas'),('OT','Óculo traseiro'),('LT','Lateral')");
            var (codigo, descricao, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbVidros_Tipos_Logic();
                return (logic.DevolveRegistos("OT", "").Single().teDescricao, string.Join(",", logic.DevolveRegistos("", "ter").Select(v => v.inCodigo)),
                    logic.DevolveRegistos("XX", "").Count);
            });
            Assert.Equal("Óculo traseiro", codigo);
            Assert.Equal("LT", descricao);
            Assert.Equal(0, nenhum);
        }

        private const string Artigos = "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9511 AND 9519 OR teReferencia LIKE 'Z5-%'; DELETE FROM tbMarcas WHERE inCodigo = 9511;" +
            "INSERT INTO tbMarcas (inCodigo, teDescricao) VALUES (9511, 'Z5A Valeo');" +
            "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, inFamilia, inMarca, moPreco_Venda, nuStock_Real, loInactivo) VALUES " +
            "(9511,'Z5-FO-1','Filtro de óleo',9511,9511,100,3,0),(9512,'Z5-FO-2','Filtro de óleo longo',9511,9511,50,0,0),(9513,'Z5-PA-1','Pastilhas',9512,0,40,1,1)";

        [Fact]
        public void ArtigosComDescontoDoClienteStockPorArmazemEEscritas()
        {
            BaseDados.Executa("gestoc", Artigos + "; DELETE FROM tbDescontos; INSERT INTO tbDescontos (inFamilia, tePreco_Tipo, nuDesconto) VALUES (9511,'1',10);" +
                "DELETE FROM tbClientes WHERE inCodigo = 9551; INSERT INTO tbClientes (inCodigo, teNome, byPreco) VALUES (9551,'Z5 Oficina',1);" +
                "DELETE FROM tbStocks WHERE inArtigo = 9511; INSERT INTO tbStocks (inArtigo, byArmazem, nuStock) VALUES (9511,1,2),(9511,2,1)");
            BaseDados.Executa("gestocsistema", "DELETE FROM tbArmazens; INSERT INTO tbArmazens VALUES (1,'Sede'),(2,'Filial')");
            var (pagina, paginas, comStock, nenhum, preco, escritas, recusa) = AspNet.Executa(() =>
            {
                var logic = new tbArtigos_Logic();
                var primeira = logic.DevolveRegistos(0, "Z5-FO", false, null, null, true, true, null, null, null, "", "", "", 9551, null, 1, null, 1, "teReferencia", null, null, null,
                    "", true, null, "", "", "", "", "", "", "", "", null, out int total).Single();
                var lida = primeira.teReferencia + "|" + primeira.teMarca_Descricao + "|" + primeira.nmPreco.ToString("0") + "|" + primeira.nmPrecoDescontado.ToString("0") + "|" +
                    primeira.nmNumeroArmazens + "|" + string.Join(",", primeira.nmListaStocks.Select(s => s.byArmazem + "=" + s.nuStock.ToString("0")));
                var stock = string.Join(",", logic.DevolveRegistos(0, "Z5-", null, null, null, null, null, null, null, null, "", "", "", null, null, null, null, null, "inNumero", null,
                    null, 1, "", true, null, "", "", "", "", "", "", "", "", null, out _).Select(a => a.inNumero));
                var vazia = logic.DevolveRegistos(0, "Z5-XX", null, null, null, null, null, null, null, null, "", "", "", null, null, 1, null, 10, "", null, null, null,
                    "", true, null, "", "", "", "", "", "", "", "", null, out int totalVazio).Count + totalVazio;
                var precoQuantidade = logic.DevolvePrecoArtigoQuantidade(9511, 1, false, 9551).PrecoDescontado;
                int novo = logic.NovoRegisto(new tbArtigos_Model { teReferencia = "Z5-NV-1", teDesignacao = "Novo", inFamilia = 9511, moPreco_Venda = 10 }, out _);
                var artigo = logic.DevolveRegistoInNumero(novo);
                artigo.teDesignacao = "Novo alterado";
                bool alterado = logic.AtualizaRegisto(artigo, out _);
                var lidoAlterado = logic.DevolveRegistoInNumero(novo).teDesignacao;
                bool apagado = logic.ApagaArtigo(novo, out _);
                logic.ApagaArtigo(novo, out string msg);
                return (lida, total, stock, vazia, precoQuantidade, alterado + "|" + lidoAlterado + "|" + apagado, msg.Replace(novo.ToString(), "N"));
            });
            Assert.Equal("Z5-FO-1|Z5A Valeo|100|90|2|1=2,2=1", pagina);
            Assert.Equal(2, paginas);
            Assert.Equal("9511,9513", comStock);
            Assert.Equal(0, nenhum);
            Assert.Equal(90m, preco);
            Assert.Equal("True|Novo alterado|True", escritas);
            Assert.Equal("Artigo inexistente: N", recusa);
        }

        [Fact]
        public void EquivalenciasInternasComDetalhesDoComponente()
        {
            BaseDados.Executa("gestoc", Artigos + "; DELETE FROM tbEquivalencias_Internas WHERE inArtigo BETWEEN 9511 AND 9519;" +
                "INSERT INTO tbEquivalencias_Internas (inArtigo, inComponente) VALUES (9511,9512),(9513,9511)");
            var (detalhe, ambos, semDetalhe, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbEquivalencias_Internas_Logic();
                var equivalente = logic.DevolveRegistos(9511, true).Single();
                return (equivalente.nmReferencia + "|" + equivalente.nmDesignacao + "|" + equivalente.nmMarca + "|" + equivalente.nmPrecoPrimeiro.ToString("0"),
                    string.Join(",", logic.DevolveRegistosV2(9511, false).Select(e => e.inComponente)), logic.DevolveRegistos(9511, false).Single().nmReferencia == null,
                    logic.DevolveRegistos(9512, true).Count);
            });
            Assert.Equal("Z5-FO-2|Filtro de óleo longo|Z5A Valeo|50", detalhe);
            Assert.Equal("9512,9513", ambos);
            Assert.True(semDetalhe);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void RestricoesCriadasLidasEAtualizadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbRestricoes WHERE inEntidade = 9551");
            var (novo, lida, codigos, mensagens, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbRestricoes_Logic();
                int id = logic.NovaRestricao(new tbRestricoes_Model { byTipo = 1, teEntidade_Tipo = "Clientes", inEntidade = 9551, moLimite_Dinheiro = 500 }, out _);
                var restricao = logic.DevolveRegistos(0, 9551, 1, "Clientes").Single();
                restricao.loSuspenso = true;
                var resultado = logic.AtualizaRestricoes(new List<tbRestricoes_Model> { restricao, new tbRestricoes_Model { inCodigo = -1, teEntidade_Tipo = "Clientes" } }, out List<string> msgs);
                return (id, restricao.moLimite_Dinheiro, string.Join(",", resultado.Select(c => c == id ? "id" : c.ToString())), string.Join("|", msgs),
                    logic.DevolveRegistos(0, 9551, 2, "").Count);
            });
            Assert.True(novo > 0);
            Assert.Equal(500m, lida);
            Assert.Equal("id,0", codigos);
            Assert.Equal("|Restrição inexistente: -1", mensagens);
            Assert.Equal(0, nenhuma);
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT loSuspenso FROM tbRestricoes WHERE inEntidade = 9551")));
        }
    }
}
