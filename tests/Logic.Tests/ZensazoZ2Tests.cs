using System;
using System.Collections.Generic;
using System.Linq;
using Logic.Zensazo;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Zensazo group Z2: suppliers, their current account (CCFor*), the internal suppliers of the warehouses
    /// and the supplier charts.
    /// </summary>
    public class ZensazoZ2Tests
    {
        /// <summary>
        /// Supplier document types: lookups (all, one, internal integration), level, lock and unlock, counter update.
        /// </summary>
        [Fact]
        public void TiposDeDocumentoDeFornecedor()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCForDocumentos WHERE teCodigo LIKE 'Z2%';" +
                "INSERT INTO tbCCForDocumentos (teCodigo, teDescricao, byTipo, teDocumento_Fiscal, inNumerador, teFiliais_Numeradores, loIntegracao_Interna) VALUES " +
                "('Z2F','Z2 Fatura fornecedor',0,'FT',40,'1;10;2;25',1),('Z2G','Z2 Guia fornecedor',1,'GR',7,'',0)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCCForDocumentos_Logic();
                var todos = logic.DevolveRegistos("").Where(d => d.teCodigo.StartsWith("Z2")).Select(d => d.teCodigo);
                var fatura = logic.DevolveRegistosNumeradores("Z2F").Single();
                var lida = fatura.teDocumento_Fiscal + "|" + fatura.teFiliais_Numeradores;
                var internos = logic.DevolveRegistosIntegracaoInterna("").Where(d => d.teCodigo.StartsWith("Z2")).Select(d => d.teCodigo);
                var primeiro = logic.ValidaDocumentoBloqueado("Z2G");
                var segundo = logic.ValidaDocumentoBloqueado("Z2G");
                var desbloqueia = logic.DesbloqueiaDocumento("Z2G");
                fatura.inNumerador = 41;
                fatura.teFiliais_Numeradores = "1;41;2;25";
                var altera = logic.AlteraRegisto(fatura, out string mensagem);
                var inexistente = logic.AlteraRegisto(new tbCCForDocumentos_Model { teCodigo = "Z2X", teDescricao = "Nada" }, out string mensagemErro);
                return (string.Join(",", todos), lida, string.Join(",", internos),
                    primeiro + "|" + segundo + "|" + desbloqueia, logic.DevolveNivelDocumento_PorCodigo("Z2G") + "|" + logic.DevolveNivelDocumento_PorCodigo("Z2X"),
                    altera + "|" + mensagem, inexistente + "|" + mensagemErro);
            });
            Assert.Equal("Z2F,Z2G", r.Item1);
            Assert.Equal("FT|1;10;2;25", r.Item2);
            Assert.Equal("Z2F", r.Item3);
            Assert.Equal("False|True|True", r.Item4);
            Assert.Equal("1|-1", r.Item5);
            Assert.Equal("True|", r.Item6);
            Assert.Equal("False|Tipo de documento inexistente: Z2X", r.Item7);
            Assert.Equal("41|1;41;2;25|0", BaseDados.Escalar("gestoc",
                "SELECT CONCAT(inNumerador, '|', teFiliais_Numeradores, '|', loBloqueado) FROM tbCCForDocumentos WHERE teCodigo = 'Z2F'"));
            Assert.Equal(0, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT loBloqueado FROM tbCCForDocumentos WHERE teCodigo = 'Z2G'")));
        }

        /// <summary>
        /// Supplier history: two documents of one supplier and one of another, read back by supplier and type, paged,
        /// with an empty result; the codes follow the highest one.
        /// </summary>
        [Fact]
        public void HistoricoDeFornecedor()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCForHistorico WHERE teDocTipo LIKE 'Z2%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCCForHistorico_Logic();
                var antes = logic.GetMaxInCodigo();
                var escritas = new List<string>();
                foreach (var (tipo, numero, fornecedor, valor) in new[] { ("Z2F", 1, 9201, 100m), ("Z2F", 2, 9201, 50m), ("Z2N", 1, 9202, 30m) })
                {
                    var ok = logic.AdicionaRegisto(new tbCCForHistorico_Model { teDocTipo = tipo, inDocNumero = numero, inFornecedor = fornecedor, dhDatEmissao = DateTime.Today,
                        dhDatVencimento = DateTime.Today.AddDays(30), teDescricao = "FATURA Nº " + numero, moCredito = valor, moTotal = valor, byFilial = 1, nuCambio = 1,
                        dhData_Liquidacao = DateTime.Now, dhData_Execucao = DateTime.Now, dhData_Transferencia = DateTime.Now }, out string mensagem);
                    escritas.Add(ok + mensagem);
                }
                var doFornecedor = logic.DevolveRegistos(9201, new List<string> { "Z2F", "Z2N" }, DateTime.Today, DateTime.Today, 1, null, null, "", out string query);
                var pagina2 = logic.DevolveRegistos(9201, new List<string> { "Z2F" }, null, null, 0, 2, 1, "", out _);
                var soNotas = logic.DevolveRegistos(0, new List<string> { "Z2F", "Z2N" }, null, null, 0, null, null, "Z2N", out _);
                var vazio = logic.DevolveRegistos(9201, new List<string> { "Z2F" }, DateTime.Today.AddDays(1), null, 0, null, null, "", out _);
                return (string.Join(",", escritas), string.Join(",", doFornecedor.Select(h => h.inDocNumero + ":" + h.moCredito.ToString("0"))),
                    pagina2.Single().inDocNumero, soNotas.Single().inFornecedor, vazio.Count, query.Contains("tbCCForHistorico"), logic.GetMaxInCodigo() - antes);
            });
            Assert.Equal("True,True,True", r.Item1);
            Assert.Equal("1:100,2:50", r.Item2);
            Assert.Equal(2, r.Item3);
            Assert.Equal(9202, r.Item4);
            Assert.Equal(0, r.Item5);
            Assert.True(r.Item6);
            Assert.Equal(3, r.Item7);
            Assert.Equal(150m, Convert.ToDecimal(BaseDados.Escalar("gestoc", "SELECT SUM(moCredito) FROM tbCCForHistorico WHERE inFornecedor = 9201 AND teDocTipo LIKE 'Z2%'")));
        }

        /// <summary>
        /// Supplier open items: written with the next code, read by kind and type, paged; the same document twice is refused.
        /// </summary>
        [Fact]
        public void PendentesDeFornecedor()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCForPendentes WHERE teDocTipo LIKE 'Z2%'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCCForPendentes_Logic();
                var escritas = new List<string>();
                foreach (var (tipo, numero, byTipo, valor) in new[] { ("Z2F", 1, 3, 100m), ("Z2F", 2, 3, 60m), ("Z2G", 1, 4, 10m), ("Z2F", 1, 3, 100m) })
                {
                    var ok = logic.AdicionaRegisto(new tbCCForPendentes_Model { teDocTipo = tipo, inDocNumero = numero, inFornecedor = 9201, byTipo = byTipo, dhDatEmissao = DateTime.Today,
                        dhDatVencimento = DateTime.Today.AddDays(numero), moValor = valor, moPendente = valor, byFilial = 1, nuCambio = 1, dhData_Execucao = DateTime.Now }, out string mensagem);
                    escritas.Add(ok + (ok ? "" : mensagem.Contains("Duplicate") ? "Duplicado" : mensagem));
                }
                var faturas = logic.DevolveRegistos(3, new List<string> { "Z2F", "Z2G" }, DateTime.Today, DateTime.Today, 1, null, null);
                var pagina2 = logic.DevolveRegistos(0, new List<string> { "Z2F", "Z2G" }, null, null, 0, 2, 2);
                var vazio = logic.DevolveRegistos(3, new List<string> { "Z2G" }, null, null, 0, null, null);
                return (string.Join(",", escritas), string.Join(",", faturas.Select(p => p.inDocNumero + ":" + p.moPendente.ToString("0"))),
                    string.Join(",", pagina2.Select(p => p.teDocTipo + p.inDocNumero)), vazio.Count, logic.GetMaxInCodigo());
            });
            Assert.Equal("True,True,True,FalseDuplicado", r.Item1);
            Assert.Equal("1:100,2:60", r.Item2);
            Assert.Equal("Z2F2", r.Item3);
            Assert.Equal(0, r.Item4);
            Assert.Equal(r.Item5, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT MAX(inCodigo) FROM tbCCForPendentes")));
            Assert.Equal(3L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbCCForPendentes WHERE teDocTipo LIKE 'Z2%'"));
        }

        /// <summary>
        /// Suppliers: a new one, found by code (with its locality and postcode), by name, tax id or contact, paged and
        /// ordered by code; changed; an unknown one is refused.
        /// </summary>
        [Fact]
        public void Fornecedores()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFornecedores WHERE teNome LIKE 'Z2 %'");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbFornecedores_Logic();
                var id = logic.NovoFornecedor(new tbFornecedores_Model { teNome = "Z2 Pecas Norte", teContribuinte = "509000001", teMorada = "Rua A", teCodigo_Postal = "4700-001",
                    teLocalidade = "Braga", tePais = "PT", teTelefone = "253000001" }, out string mensagem);
                var id2 = logic.NovoFornecedor(new tbFornecedores_Model { teNome = "Z2 Pecas Espanha", teContribuinte = "B1234", tePais = "ES", byMercado_Tipo = 1, loInactivo = true }, out _);
                var porCodigo = logic.DevolveRegistos("", id, "", null, null, null, "", "").Single();
                var porNome = logic.DevolveRegistos("Z2 Pecas", 0, "", 1, null, 10, "", "inCodigo").Select(f => f.inCodigo);
                var pagina2 = logic.DevolveRegistos("Z2 Pecas", 0, "", 2, null, 1, "", "inCodigo").Single().inCodigo;
                var ativos = logic.DevolveRegistos("Z2 ", 0, "", null, false, null, "", "").Select(f => f.teNome);
                var porNifContacto = logic.DevolveRegistos("", 0, "509000001", null, null, null, "253000", "").Count;
                var vazio = logic.DevolveRegistos("Z2 Ninguem", 0, "", null, null, null, "", "").Count;
                porCodigo.teNome = "Z2 Pecas Norte Lda";
                var altera = logic.AtualizaFornecedor(porCodigo, out string mensagemAltera);
                var inexistente = logic.AtualizaFornecedor(new tbFornecedores_Model { inCodigo = -1, teNome = "Z2 X" }, out string mensagemErro);
                return (id > 0 && id2 > id, mensagem, porCodigo.nmLocalidadeDescricao + "|" + porCodigo.nmCodigoPostalDescricao,
                    string.Join(",", porNome) == id + "," + id2, pagina2 == id2, string.Join(",", ativos), porNifContacto + "|" + vazio,
                    altera + mensagemAltera, inexistente + "|" + mensagemErro, id);
            });
            Assert.True(r.Item1);
            Assert.Equal("", r.Item2);
            Assert.Equal("Braga|4700-001", r.Item3);
            Assert.True(r.Item4);
            Assert.True(r.Item5);
            Assert.Equal("Z2 Pecas Norte", r.Item6);
            Assert.Equal("1|0", r.Item7);
            Assert.Equal("True", r.Item8);
            Assert.Equal("False|O fornecedor -1 não existe.", r.Item9);
            Assert.Equal("Z2 Pecas Norte Lda", BaseDados.Escalar("gestoc", "SELECT teNome FROM tbFornecedores WHERE inCodigo = " + r.Item10));
        }

        /// <summary>
        /// Internal suppliers of the warehouses, by warehouse, by supplier, both and neither.
        /// </summary>
        [Fact]
        public void FornecedoresInternosDosArmazens()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbArmazens_Fornecedores_Internos WHERE inFornecedor BETWEEN 9200 AND 9299;" +
                "DELETE FROM tbFornecedores WHERE inCodigo BETWEEN 9200 AND 9299;" +
                "INSERT INTO tbFornecedores (inCodigo, teNome) VALUES (9201,'Z2 Armazem Central'),(9202,'Z2 Armazem Porto');" +
                "INSERT INTO tbArmazens_Fornecedores_Internos VALUES (921,9201),(921,9202),(922,9201)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbArmazens_Fornecedores_Internos_Logic();
                return (string.Join(",", logic.DevolveRegistos(921, null).Select(a => a.inFornecedor + ":" + a.teFornecedor_Nome)),
                    string.Join(",", logic.DevolveRegistos(null, 9201).Select(a => a.byArmazem)),
                    logic.DevolveRegistos(922, 9202).Count,
                    logic.DevolveRegistos(null, null).Count(a => a.inFornecedor >= 9200 && a.inFornecedor < 9300));
            });
            Assert.Equal("9201:Z2 Armazem Central,9202:Z2 Armazem Porto", r.Item1);
            Assert.Equal("921,922", r.Item2);
            Assert.Equal(0, r.Item3);
            Assert.Equal(3, r.Item4);
        }

        /// <summary>
        /// Supplier charts: top purchases this year and in the last six months (with the colours), the comparison with a
        /// year before, the family analyses of one supplier (settings: by quantity and by value, descending), the monthly
        /// totals; an unknown analysis type gives nothing.
        /// </summary>
        [Fact]
        public void GraficosDosFornecedores()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFornecedores WHERE inCodigo BETWEEN 9200 AND 9299;" +
                "DELETE FROM tbCompras_Linhas WHERE inDocumento_Numero BETWEEN 920000 AND 929999;" +
                "DELETE FROM tbCompras_Cabecalhos WHERE inDocumento_Numero BETWEEN 920000 AND 929999;" +
                "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9200 AND 9299; DELETE FROM tbFamilias WHERE inCodigo BETWEEN 9200 AND 9299;" +
                "INSERT INTO tbFornecedores (inCodigo, teNome) VALUES (9201,'Z2 Pecas Norte'),(9202,'Z2 Pecas Sul'),(9203,'Z2 Pecas Centro');" +
                "INSERT INTO tbFamilias VALUES (9201,'Z2 Travoes'),(9202,'Z2 Filtros');" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, inFamilia) VALUES (9201,'Z2-PAST',9201),(9202,'Z2-FILT',9202);" +
                "INSERT INTO tbCompras_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inFornecedor, dhData_Emissao, moTotal_Liquido) VALUES " +
                "('VFA',920001,9201,NOW(),900000000),('VFA',920002,9202,NOW(),800000000),('VFA',920003,9203,NOW(),700000000),('VFA',920004,9201,NOW(),100000000)," +
                "('VFA',920005,9202,CURDATE() - INTERVAL 13 MONTH,5);" +
                "INSERT INTO tbCompras_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade, moPreco_Total_Liquido) VALUES " +
                "('VFA',920001,9201,2,300),('VFA',920001,9202,10,50),('VFA',920002,9201,1,900)");
            var r = AspNet.Executa(() =>
            {
                var logic = new Fornecedores_Logic();
                var ano = logic.TopComprasAnoAtual(3);
                var seis = logic.TopComprasUltimos6Meses(2);
                var comp = logic.TopComprasUltimos6MesesComparativo(10).Where(f => f.inFornecedor >= 9200 && f.inFornecedor < 9300);
                var quant = logic.AnaliseQuantitativa(9201, out string tipo);
                var qual = logic.AnaliseQualitativa(9201, out string tipoQual);
                var todos = logic.AnaliseQualitativaTipo(1, 0).Where(a => a.Descricao.StartsWith("Z2"));
                var mes = logic.DevolveAnaliseQualitativaAgrupada().Single(t => t.inAno == DateTime.Now.Year && t.inMes == DateTime.Now.Month);
                return (string.Join(",", ano.Select(f => f.teNome + ":" + f.moTotal.ToString("0"))), string.Join(";", ano.Select(f => f.GafricoBackgroung)),
                    string.Join(",", seis.Select(f => f.inFornecedor)),
                    string.Join(",", comp.Select(f => f.inFornecedor + ":" + f.moTotalAnterior.ToString("0"))),
                    string.Join(",", quant.Select(a => a.Descricao + ":" + a.Quantidade.ToString("0"))) + "|" + string.Join(",", qual.Select(a => a.Descricao + ":" + a.Valor.ToString("0"))),
                    string.Join(",", todos.Select(a => a.Descricao + ":" + a.Valor.ToString("0"))), tipo + "|" + tipoQual,
                    mes.moTotal >= 2500000000m, logic.AnaliseQuantitativaTipo(7, 0).Count);
            });
            Assert.Equal("Z2 Pecas Norte:1000000000,Z2 Pecas Sul:800000000,Z2 Pecas Centro:700000000", r.Item1);
            Assert.Equal("rgba(54, 162, 235, 1);rgba(255, 99, 132, 1);rgba(255, 206, 86, 1)", r.Item2);
            Assert.Equal("9201,9202", r.Item3);
            Assert.Equal("9201:0,9202:5,9203:0", r.Item4);
            Assert.Equal("Z2 Filtros:10,Z2 Travoes:2|Z2 Travoes:300,Z2 Filtros:50", r.Item5);
            Assert.Equal("Z2 Travoes:1200,Z2 Filtros:50", r.Item6);
            Assert.Equal("Descrição Familia|Descrição Familia", r.Item7);
            Assert.True(r.Item8);
            Assert.Equal(0, r.Item9);
        }

        /// <summary>
        /// Purchase order lines: written under a type that moves stock in (stock and article go up, the line is
        /// marked) and under one that moves requisitions; no lines and an unknown type are refused; read by order,
        /// reference and code; changed, linked to a document, a delivery note and a sale; deleted at quantity 0.
        /// </summary>
        [Fact]
        public void LinhasDeEncomendasDeCompra()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCompras_Encomendas_Linhas WHERE inEncomenda_Numero BETWEEN 920000 AND 929999;" +
                "DELETE FROM tbCCForDocumentos WHERE teCodigo LIKE 'Z2%'; DELETE FROM tbStocks WHERE inArtigo BETWEEN 9200 AND 9299;" +
                "DELETE FROM tbArtigos WHERE inNumero BETWEEN 9200 AND 9299;" +
                "INSERT INTO tbCCForDocumentos (teCodigo, teDescricao, loStock_Movimenta, loStock_Entrada, loPedidos_Movimenta, loPedidos_Entrada) VALUES " +
                "('Z2E','Z2 Encomenda com entrada',1,1,0,0),('Z2P','Z2 Pedido',0,0,1,1);" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, nuStock_Real, loGenerico) VALUES (9211,'Z2-DISCO','Disco',5,1);" +
                "INSERT INTO tbStocks (inArtigo, byArmazem, nuStock) VALUES (9211,1,5)");
            var r = AspNet.Executa(() =>
            {
                var logic = new tbCompras_Encomendas_Linhas_Logic();
                var codigos = logic.AdicionaLinha(new List<tbCompras_Encomendas_Linhas_Model> {
                    new tbCompras_Encomendas_Linhas_Model { teEncomenda_Tipo = "Z2E", inEncomenda_Numero = 920100, byArmazem = 1, inArtigo = 9211, teReferencia = "Z2-DISCO", teDescricao = "Disco", nuQuantidade = 3, inEntidade = 9201, dhData = DateTime.Today },
                    new tbCompras_Encomendas_Linhas_Model { teEncomenda_Tipo = "Z2E", inEncomenda_Numero = 920100, teDescricao = "Nota", dhData = DateTime.Today } }, out string mensagem);
                var pedido = logic.AdicionaLinha(new List<tbCompras_Encomendas_Linhas_Model> {
                    new tbCompras_Encomendas_Linhas_Model { teEncomenda_Tipo = "Z2P", inEncomenda_Numero = 920101, byArmazem = 1, inArtigo = 9211, nuQuantidade = 2 } }, out _);
                var semLinhas = logic.AdicionaLinha(new List<tbCompras_Encomendas_Linhas_Model>(), out string mensagemSemLinhas);
                var tipoDesconhecido = logic.AdicionaLinha(new List<tbCompras_Encomendas_Linhas_Model> {
                    new tbCompras_Encomendas_Linhas_Model { teEncomenda_Tipo = "Z2X", inEncomenda_Numero = 920102 } }, out string mensagemTipo);
                var daEncomenda = logic.DevolveRegistos(0, 920100, "Z2E", "", "", 0);
                var porReferencia = logic.DevolveRegistos(0, 0, "", "DISCO", "", 9201).Single();
                var vazio = logic.DevolveRegistos(0, 920100, "Z2P", "", "", 0).Count;
                var simplificado = logic.DevolveRegistos_Simplificado(920100, "Z2E").First();
                porReferencia.nuQuantidade = 4;
                var altera = logic.AlteraLinha(porReferencia, true, out string mensagemAltera);
                var linha = logic.AlteraCamposLinha(920500, "Z2F", 77, codigos[0], out _);
                var guia = logic.AlteraCamposGuia(920600, "Z2G", 88, codigos[0], out _);
                var venda = logic.AlteraCamposVenda("Z2E", 920100, "FT", 920700, 2, out _);
                var nota = logic.DevolveRegistos(codigos[1], 0, "", "", "", 0).Single();
                nota.nuQuantidade = 0;
                var apaga = logic.AlteraLinhaZensazo(nota, true, out _);
                var inexistente = logic.AlteraLinha(new tbCompras_Encomendas_Linhas_Model { inCodigo = -1 }, false, out string mensagemErro);
                return (codigos.Count + "|" + mensagem + "|" + pedido.Count, mensagemSemLinhas + "|" + semLinhas.Count, tipoDesconhecido.Count + "|" + mensagemTipo,
                    string.Join(",", daEncomenda.Select(l => l.teDescricao + ":" + l.nuQuantidade + ":" + l.loEncomenda_Entrada)) + "|" + vazio,
                    simplificado.teEncomenda_Tipo + simplificado.inEncomenda_Numero + ":" + simplificado.loEncomenda_Entrada,
                    altera + mensagemAltera + linha + guia + venda + apaga, inexistente + "|" + mensagemErro, codigos[0]);
            });
            Assert.Equal("2||1", r.Item1);
            Assert.Equal("Sem linhas a registar|0", r.Item2);
            Assert.Equal("0|Documento nao identificado!", r.Item3);
            Assert.Equal("Disco:3:True,Nota:0:False|0", r.Item4);
            Assert.Equal("Z2E920100:True", r.Item5);
            Assert.Equal("TrueTrueTrueTrueTrue", r.Item6);
            Assert.Equal("False|A linha -1 não existe.", r.Item7);
            Assert.Equal("8.000|2.000|2", BaseDados.Escalar("gestoc", "SELECT CONCAT(s.nuStock, '|', s.nuRequisicoes, '|', a.nuRequisicoes) " +
                "FROM tbStocks s JOIN tbArtigos a ON a.inNumero = s.inArtigo WHERE s.inArtigo = 9211 AND s.byArmazem = 1"));
            Assert.Equal("4|Z2F920500/77|Z2G920600/88|FT920700/2|1", BaseDados.Escalar("gestoc", "SELECT CONCAT(FORMAT(nuQuantidade, 0), '|', teDocumento_Tipo, inDocumento_Numero, '/', inDocumento_Codigo, '|', " +
                "teGuia_Tipo, inGuia_Numero, '/', inGuia_Codigo, '|', teVenda_Tipo, inVenda_Numero, '/', byVenda_Tipo, '|', loEncomenda_Entrada) FROM tbCompras_Encomendas_Linhas WHERE inCodigo = " + r.Item8));
            Assert.Equal(3L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbCompras_Encomendas_Linhas WHERE inEncomenda_Numero BETWEEN 920100 AND 920102"));
        }
    }
}
