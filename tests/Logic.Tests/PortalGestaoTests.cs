/*
 * Checks the management portal's sales analyses against one data set in the gestoc database,
 * seeded once by the static constructor before the first test. The set holds four branch-95
 * documents (two FT and one OR in May, one NC in April), their lines, two articles with family,
 * subfamily and group, and a May objective. Each test calls one logic class inside AspNet.Executa,
 * flattens the results into strings or tuples and compares them with totals traceable to those
 * rows. The last test seeds its own PGFT documents and checks that a new header is built from an
 * existing one and the original is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logic.PortalGestao;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/PortalGestao: the management portal's analyses over branch 95's sales of April and May 2031.
    /// </summary>
    public class PortalGestaoTests
    {
        static PortalGestaoTests()
        {
            // Deletes exactly the number ranges and codes it then inserts, so a rerun starts from
            // the same rows. Only 950002 has a closing number (7). The lines give article 950001 a
            // purchase price of 30 per unit and article 950002 one of 120.
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Linhas WHERE inDocumento_Numero BETWEEN 950001 AND 950099;" +
                "DELETE FROM tbVendas_Cabecalhos WHERE inDocumento_Numero BETWEEN 950001 AND 950099;" +
                "DELETE FROM tbArtigos WHERE inNumero IN (950001, 950002); DELETE FROM tbFamilias WHERE inCodigo IN (956001, 956002);" +
                "DELETE FROM tbSubFamilias WHERE inCodigo IN (957001, 957002); DELETE FROM tbArtigos_Grupos WHERE inCodigo IN (958001, 958002);" +
                "DELETE FROM tbFiliais_Objetivos WHERE byFilial = 95;" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido, byFilial, byVendedor, byOperador, inFecho_Numero, inEstado, moTotal_Mercadoria, moTotal_Servicos_Internos, moTotal_Servicos_Externos, teMatricula) VALUES " +
                "('FT', 950001, 9501, '2031-05-10', 100, 95, 951, 952, 0, 2, 80, 30, 0, '95-PG-01'), ('FT', 950002, 9502, '2031-05-20', 200, 95, 951, 953, 7, 1, 150, 0, 50, '95-PG-02')," +
                "('NC', 950003, 9501, '2031-04-15', 50, 95, 954, 952, 0, 1, 0, 0, 0, '95-PG-01'), ('OR', 950004, 9501, '2031-05-12', 300, 95, 951, 952, 0, 1, 200, 100, 0, '95-PG-01');" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade, moPreco_Total_Descontado, moCompra_Preco) VALUES " +
                "('FT', 950001, 950001, 2, 100, 30), ('FT', 950002, 950002, 1, 200, 120), ('NC', 950003, 950001, 1, 50, 30);" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, inFamilia, inSubFamilia, inGrupo) VALUES (950001, 'PG1', 956001, 957001, 958001), (950002, 'PG2', 956002, 957002, 958002);" +
                "INSERT INTO tbFamilias (inCodigo, teDescricao) VALUES (956001, 'Travões PG'), (956002, 'Filtros PG');" +
                "INSERT INTO tbSubFamilias (inCodigo, teDescricao, inFamilia) VALUES (957001, 'Pastilhas PG', 956001), (957002, 'Filtros óleo PG', 956002);" +
                "INSERT INTO tbArtigos_Grupos (inCodigo, teDescricao) VALUES (958001, 'Grupo PG1'), (958002, 'Grupo PG2');" +
                "INSERT INTO tbFiliais_Objetivos (byFilial, inAno, inMes, moValor) VALUES (95, 2031, 5, 1000)");
        }

        [Fact]
        public void AnaliseFiliaisPorFilialClienteVendedorOperador()
        {
            var r = AspNet.Executa(() =>
            {
                var l = new AnaliseFiliaisLogic();
                DateTime de = new DateTime(2031, 5, 1), ate = new DateTime(2031, 5, 31), pDe = new DateTime(2031, 4, 1), pAte = new DateTime(2031, 4, 30);
                // Keeps only branch 95's rows and writes document count, total with two decimals,
                // period total and accumulated total, joined by ';', using the invariant culture
                // so the text does not depend on the machine's locale.
                Func<List<Model.PortalGestao.AnaliseFiliaisModel>, string> f = lista => string.Join("|", lista.Where(x => x.byFilial == 95)
                    .Select(x => x.inDocumentos + ";" + x.moTotal.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + ";" +
                        x.moTotal_Periodo.ToString("0", System.Globalization.CultureInfo.InvariantCulture) + ";" + x.moTotal_Acumulado.ToString("0", System.Globalization.CultureInfo.InvariantCulture)));
                // May is the main range, April is passed as the comparison period, and the end of
                // May is the accumulated bound. The last call uses a client with no documents.
                return (f(l.GetFiliais(de, ate, pDe, pAte, ate)), f(l.GetFiliaisbyCliente(de, ate, pDe, pAte, ate, 9501)),
                    f(l.GetFiliaisbyVendedor(de, ate, pDe, pAte, ate, 954)), f(l.GetFiliaisbyOperador(de, ate, pDe, pAte, ate, 953)),
                    f(l.GetFiliaisbyCliente(de, ate, pDe, pAte, ate, 9599)));
            });
            // Only the two FT count in May (100 + 200 = 300), and the OR's 300 is left out. The
            // April NC's 50 lands in the period column, making the accumulated total 300 + 50 =
            // 350.
            Assert.Equal("2;300.00;50;350", r.Item1);
            Assert.Equal("1;100.00;50;150", r.Item2);
            // Seller 954 has only the April NC, so there are no May documents but 50 in both
            // period and accumulated. The unknown client gives no branch-95 row at all, hence the
            // empty string.
            Assert.Equal("0;0.00;50;50", r.Item3);
            Assert.Equal("1;200.00;0;200", r.Item4);
            Assert.Equal("", r.Item5);
        }

        [Fact]
        public void ObjetivosDaFilialComORealizado()
        {
            var r = AspNet.Executa(() =>
            {
                var l = new AnaliseFilialObjetivosLogic();
                // Single() asserts that May yields exactly one objective row; a range with no
                // objective row is expected to return an empty list.
                var maio = l.DevolveRegistos(95, new DateTime(2031, 5, 1), new DateTime(2031, 5, 31)).Single();
                var vazio = l.DevolveRegistos(95, new DateTime(2030, 1, 1), new DateTime(2030, 1, 31));
                return (maio.inMes, maio.moObjetivo, maio.moRealizado, vazio.Count);
            });
            Assert.Equal((5, 1000m, 300m, 0), r);
        }

        [Fact]
        public void AnaliseFinanceiraComGeralEGrafico()
        {
            var r = AspNet.Executa(() =>
            {
                // The result is expected to hold branch 95, then an entry 999 named "Geral", then
                // 9999, and the last one carries the combined chart.
                var lista = new AnaliseFinanceiraLogic().GetAnalisePorFilial(new DateTime(2031, 5, 1), new DateTime(2031, 5, 31), 95);
                var f = lista[0];
                var grafico = lista.Last().graficoServicoPecas;
                return (string.Join(",", lista.Select(x => x.IdFilial)), $"{f.TotalProcessos};{f.TotalProcessosFechados};{f.TotalProcessosNaoAdjudicados};{f.TotalOutrosProcessos}",
                    $"{f.ValorFaturado:0};{f.ValorMaoObra:0};{f.ValorPecas:0};{f.ValorNaoAdjudicado:0}", lista[1].NomeFilial + " " + lista[1].ValorFaturado.ToString("0"),
                    string.Join(",", grafico.labels) + " " + string.Join(",", grafico.datasets[0].data.Select(d => d.ToString("0"))),
                    string.Join(",", f.graficoServicoPecas.datasets[0].data.Select(d => d.ToString("0"))));
            });
            Assert.Equal("95,999,9999", r.Item1);
            Assert.Equal("2;1;1;0", r.Item2);
            // The first entry's chart data repeats its labour and parts values, 80 and 150. The
            // last chart labels the branch and "Geral", with 200 for each.
            Assert.Equal("200;80;150;100", r.Item3);
            Assert.Equal("Geral 200", r.Item4);
            Assert.Equal("Filial 95,Geral 200,200", r.Item5);
            Assert.Equal("80,150", r.Item6);
        }

        [Fact]
        public void AnaliseVendasPorDocumentoGrupoFamiliaESubfamilia()
        {
            var r = AspNet.Executa(() =>
            {
                var l = new AnaliseVendasLogic();
                DateTime de = new DateTime(2031, 5, 1), ate = new DateTime(2031, 5, 31);
                var vendas = l.GetAnaliseVendas(de, ate, 95);
                var grupos = l.GetAnaliseVendasGrupo(de, ate, 95, 0);
                var doCliente = l.GetAnaliseVendasGrupo(de, ate, 95, 9501);
                // Requests page 2 with page size 1 and no group filter; the out value carries the
                // total number of groups, not the page's size.
                var pagina2 = l.GetAnaliseVendasGrupoPorGrupo(de, ate, 95, "", 2, 1, out int total);
                var umGrupo = l.GetAnaliseVendasGrupoPorGrupo(de, ate, 95, "Grupo PG2", 1, 10, out int totalGrupo);
                var nenhum = l.GetAnaliseVendasGrupoPorGrupo(de, ate, 95, "Sem grupo", 1, 10, out int totalNenhum);
                // This method takes no branch, so the results are narrowed to the two seeded
                // families.
                var custos = l.GetAnaliseVendasCustos(de, ate).Where(x => x.inFamilia == 956001 || x.inFamilia == 956002);
                var sub = l.GetAnaliseVendasSubfamiliaCustos(de, ate).Single(x => x.inSubFamilia == 957001);
                return (string.Join("|", vendas.Select(x => $"{x.teDocumento_Tipo};{x.inDocumentos};{x.moTotal:0}")),
                    string.Join(",", grupos.Select(x => x.teGrupo)) + " " + string.Join(",", doCliente.Select(x => $"{x.inGrupo};{x.nuQuantidade:0};{x.moTotal:0}")),
                    $"{pagina2.Single().inGrupo} {total} {umGrupo.Single().moTotal:0} {totalGrupo} {nenhum.Count} {totalNenhum}",
                    string.Join("|", custos.Select(x => $"{x.teFamilia};{x.moVendas:0};{x.moCusto:0}")), $"{sub.teSubFamilia};{sub.moVendas:0};{sub.moCusto:0}");
            });
            Assert.Equal("FT;2;300", r.Item1);
            // The expected order lists Grupo PG2, with a line of 200, ahead of Grupo PG1 at 100.
            // Client 9501's only May line is 2 units of article 950001 worth 100.
            Assert.Equal("Grupo PG2,Grupo PG1 958001;2;100", r.Item2);
            // Page 2 of size 1 holds group 958001 out of 2 groups. Filtering on "Grupo PG2" gives
            // 200 and a total of 1, and an unmatched name gives no rows and a total of 0.
            Assert.Equal("958001 2 200 1 0 0", r.Item3);
            // Cost is quantity times purchase price: 2 × 30 = 60 and 1 × 120 = 120. The NC line is
            // outside the May range and does not reduce the figures.
            Assert.Equal("Travões PG;100;60|Filtros PG;200;120", r.Item4);
            Assert.Equal("Pastilhas PG;100;60", r.Item5);
        }

        [Fact]
        public void MovimentosDasOficinasDaFilial()
        {
            var r = AspNet.Executa(() =>
            {
                var l = new MovimentosOficinasLogic();
                // Only the OR 950004 counts: goods 200, services 100 internal + 0 external, net
                // 300. Branch 94 has no documents, so it returns no rows.
                var m = l.GetResumoOficna(new DateTime(2031, 5, 1), new DateTime(2031, 5, 31), 95).Single();
                return ($"{m.teDocumento_Tipo};{m.inProcessos};{m.moTotal_Mercadoria:0};{m.moTotal_Servicos:0};{m.moTotal_Liquido:0}",
                    l.GetResumoOficna(new DateTime(2031, 5, 1), new DateTime(2031, 5, 31), 94).Count);
            });
            Assert.Equal(("OR;1;200;100;300", 0), r);
        }

        [Fact]
        public void AnaliseDosVendedoresComCustosBonusECSU()
        {
            var r = AspNet.Executa(() =>
            {
                var l = new VendedoresLogic();
                // The range covers both months, so the April NC is included for seller 954.
                DateTime de = new DateTime(2031, 4, 1), ate = new DateTime(2031, 5, 31);
                var todos = l.GetAnaliseVendedores(de, ate, new List<int> { 951, 954 }, 0);
                var familia = l.GetAnaliseVendedores(de, ate, new List<int> { 951, 954 }, 956002);
                return (string.Join("|", todos.Select(x => $"{x.byVendedor};{x.moVendas:0};{x.moCustos_Preparacao:0};{x.moBonus:0};{x.moCSU:0}")),
                    string.Join("|", familia.Select(x => $"{x.byVendedor};{x.moVendas:0}")));
            });
            // Seller 951 has sales of 100 + 200 = 300 and preparation costs of 60 + 120 = 180.
            // Seller 954's only document is the 50 NC, which appears as bonus 50 with no sales
            // figure beyond it. Filtering on family 956002 leaves only 951's 200.
            Assert.Equal("951;300;180;0;300|954;50;0;50;0", r.Item1);
            Assert.Equal("951;200", r.Item2);
        }

        [Fact]
        public void CabecalhosFiltradosPaginadosENovoRecusadoSemDocumento()
        {
            var r = AspNet.Executa(() =>
            {
                var l = new VendasCabecalhosLogic();
                DateTime nada = DateTime.MinValue;
                // MinValue dates leave the date filters unset. Page 1 with size 1 over the two FT
                // holds 950002, and the total counts both.
                var pagina1 = l.DevolveRegistos(0, new List<string> { "FT" }, "", 95, -1, out int total, nada, nada, nada, nada, 0, null, 1, 1);
                // Plate fragment "95-PG", the May range and the true flag leave only 950002, the
                // one document with a closing number.
                var fechados = l.DevolveRegistos(0, new List<string>(), "95-PG", 95, -1, out int totalFechados, new DateTime(2031, 5, 1), new DateTime(2031, 5, 31), nada, nada, 0, true, 1, 10);
                var nenhum = l.DevolveRegistos(0, new List<string>(), "00-XX-00", 95, -1, out int totalNenhum, nada, nada, nada, nada, 0, null, 1, 10);
                // Document 959999 of type FT with line list "1;2" is expected to fail with the
                // message about more than one document being found.
                var ok = l.NovoCabecalho(959999, "FT", "1;2", out string msg);
                return ($"{pagina1.Single().inDocumento_Numero} {total}", $"{fechados.Single().inDocumento_Numero} {totalFechados}", $"{nenhum.Count} {totalNenhum}", ok, msg);
            });
            Assert.Equal("950002 2", r.Item1);
            Assert.Equal("950002 1", r.Item2);
            Assert.Equal("0 0", r.Item3);
            Assert.False(r.Item4);
            Assert.Equal("Encontrado mais que um documento!", r.Item5);
        }

        [Fact]
        public void NovoCabecalhoCopiaAsLinhasComODescontoAprovadoEFechaOOriginal()
        {
            // Seeds a PGFT series for branch 95 with numerator 10 and original document 5 on sales
            // channel 3. Its two lines carry proposed discounts of 15% and 10%, and only the
            // second is flagged as an internal service.
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'PGFT'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'PGFT';" +
                "DELETE FROM tbDocumentos_Serie WHERE teDocumento_Tipo = 'PGFT'; DELETE FROM tbEmpresas WHERE byCodigo = 95;" +
                "INSERT INTO tbEmpresas (byCodigo, teDesignacao_Primeira, tePrefixo) VALUES (95, 'Empresa PG', 'PG');" +
                "INSERT INTO tbDocumentos_Serie (teTipo_Entidade, teDocumento_Tipo, byFilial, teSerie, teCodigo_Unico_Validacao, inNumerador) VALUES ('Clientes','PGFT',95,'A','ATCUDPG',10);" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'PGFT'; INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo, loStock_Movimenta, loStock_Entrada) VALUES ('PGFT','Fatura PG',0,0,0);" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido, byFilial, byTipo, inCanal_Venda) VALUES ('PGFT', 5, 9501, '2031-05-10', 89.3, 95, 0, 3);" +
                "INSERT INTO tbVendas_Linhas (inCodigo, teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade, moPreco_Unitario_Bruto, moPreco_Total_Bruto, moPreco_Total_Descontado, nuIva_Taxa, moIva_Total_Valor, nuDesconto_Linha_Proposta_Percentagem, loServico_Interno) VALUES " +
                "(9500001, 'PGFT', 5, 0, 4, 10, 40, 40, 23, 9.2, 15, 0), (9500002, 'PGFT', 5, 0, 1, 20, 20, 20, 23, 4.6, 10, 1)");
            var r = AspNet.Executa(() =>
            {
                var ok = new VendasCabecalhosLogic().NovoCabecalho(5, "PGFT", "9500001;", out string msg);
                return (ok, msg);
            });
            // Passes the message as the failure text, so a refusal shows why.
            Assert.True(r.Item1, r.Item2);
            // The original is closed against the new document number 11, which is numerator 10 +
            // 1, and keeps channel 3.
            Assert.Equal("PGFT;PGFT 11;11;3", BaseDados.Escalar("gestoc", "SELECT CONCAT(teFecho_Tipo, ';', teRequisicao, ';', inFecho_Numero, ';', inCanal_Venda) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'PGFT' AND inDocumento_Numero = 5"));
            // Only the selected line is discounted: 40 × 15% = 6, so 34 + 20 = 54, and 54 × 1.23 =
            // 66.42. The new header's channel is 0.
            Assert.Equal("6.00;54.00;66.42;0", BaseDados.Escalar("gestoc", "SELECT CONCAT(FORMAT(moTotal_Desconto, 2), ';', FORMAT(moTotal_Descontado, 2), ';', FORMAT(moTotal_Liquido, 2), ';', inCanal_Venda) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'PGFT' AND inDocumento_Numero = 11"));
            // Both lines are copied, sorted by quantity. The 1-unit line has no discount and the
            // 4-unit line a discount of 6, and the third field of each line's position holds the
            // original document number 5.
            Assert.Equal("0:5:1,6:5:4", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(FORMAT(moDesconto_Total_Valor, 0), ':', SUBSTRING_INDEX(SUBSTRING_INDEX(tePosicao, ';', 3), ';', -1), ':', ROUND(nuQuantidade) ORDER BY nuQuantidade) FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'PGFT' AND inDocumento_Numero = 11"));
        }
    }
}
