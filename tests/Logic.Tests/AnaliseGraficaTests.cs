/*
 * Integration tests that seed the gestoc database with sales, pending documents, rappels and
 * receipts in reserved code ranges, then check the rankings and per-client figures that the
 * AnaliseGrafica logic classes return. Each test writes its rows through BaseDados.Executa, runs
 * the logic calls inside AspNet.Executa and checks the tuple that comes back. Vendas rebuilds the
 * shared sales set and LimpaVendas removes it. Each expected total follows from the seeded rows:
 * only this year's documents, only the counted types and only the entity asked for are added in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logic.AnaliseGrafica;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/AnaliseGrafica: the sales charts by family, brand, operator and seller, and a client's pending amounts,
    /// rappels and receipts. Clients 8601-8603 (sellers 86 and 87), operators 8601 and 8602, documents 860000-869999;
    /// the settings count the types FT;VD;NC.
    /// </summary>
    public class AnaliseGraficaTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test and disposes of it afterwards, so the sales
        /// documents are removed after each test, including tests that never call Vendas.
        /// </summary>
        public void Dispose() => LimpaVendas();

        /// <summary>
        /// This year: FT 860001 (client 8601, operator Ana, seller 86) with a brake pad (2, 300) and a filter (10, 50),
        /// FT 860002 (client 8602, operator Rui, seller 86) with a brake pad (1, 900), ENC 860003 (client 8601, Rui)
        /// with no lines; 13 months ago FT 860004 (client 8601, Ana) with filters (100, 5000).
        /// </summary>
        private static void Vendas()
        {
            // Clearing first means documents left by an earlier run cannot add to the totals.
            LimpaVendas();
            // Reference rows are deleted and inserted again on every call, and Dispose does not
            // remove them. The header totals are far larger than the line totals, so figures built
            // from headers (operators, sellers) cannot be confused with figures built from lines
            // (families, brands).
            BaseDados.Executa("gestoc", "DELETE FROM tbClientes WHERE inCodigo BETWEEN 8600 AND 8699;" +
                "DELETE FROM tbArtigos WHERE inNumero BETWEEN 8600 AND 8699; DELETE FROM tbFamilias WHERE inCodigo BETWEEN 8600 AND 8699;" +
                "DELETE FROM tbMarcas WHERE inCodigo BETWEEN 8600 AND 8699; DELETE FROM tbOperadores WHERE byNumero BETWEEN 8600 AND 8699;" +
                "INSERT INTO tbClientes (inCodigo, teNome, byVendedor) VALUES (8601,'AnaGraf Norte',86),(8602,'AnaGraf Sul',86),(8603,'AnaGraf Centro',87);" +
                "INSERT INTO tbFamilias VALUES (8601,'AnaGraf Travoes'),(8602,'AnaGraf Filtros');" +
                "INSERT INTO tbMarcas (inCodigo, teDescricao) VALUES (8601,'AnaGraf Bosch'),(8602,'AnaGraf Mann');" +
                "INSERT INTO tbOperadores (byNumero, teNome) VALUES (8601,'AnaGraf Ana'),(8602,'AnaGraf Rui');" +
                "INSERT INTO tbArtigos (inNumero, teReferencia, inFamilia, inMarca) VALUES (8601,'AG-PAST',8601,8601),(8602,'AG-FILT',8602,8602);" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido, byOperador, byVendedor) VALUES " +
                "('FT',860001,8601,NOW(),50000000000,8601,86),('FT',860002,8602,NOW(),40000000000,8602,86),('ENC',860003,8601,NOW(),30000000000,8602,86)," +
                "('FT',860004,8601,NOW() - INTERVAL 13 MONTH,90000000000,8601,86);" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade, moTotal_Liquido) VALUES " +
                "('FT',860001,8601,2,300),('FT',860001,8602,10,50),('FT',860002,8601,1,900),('FT',860004,8602,100,5000)");
        }

        /// <summary>
        /// The big sales would top the other modules' rankings of this year: each test takes them away at its end (Dispose).
        /// </summary>
        private static void LimpaVendas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Linhas WHERE inDocumento_Numero BETWEEN 860000 AND 869999;" +
                "DELETE FROM tbVendas_Cabecalhos WHERE inDocumento_Numero BETWEEN 860000 AND 869999");
        }

        [Fact]
        public void FamiliasMaisVendidas()
        {
            Vendas();
            var r = AspNet.Executa(() =>
            {
                var logic = new Familias_Logic();
                // Each family becomes description:quantity/value, so one string comparison checks
                // both the order and the figures.
                Func<List<Model.AnaliseGrafica.FamiliasTop10_Model>, string> texto = l => string.Join(",", l.Select(f => f.teDescricao + ":" + f.nuQuantidade.ToString("0") + "/" + f.moTotal.ToString("0")));
                return (texto(logic.TopFamilias(8601)), texto(logic.Vendedor_TopFamilias(86)), texto(logic.Operador_TopFamilias(8602)), logic.TopFamilias(8699).Count);
            });
            // Client 8601 this year: only FT 860001 counts, because FT 860004 is 13 months old and
            // ENC 860003 has no lines. Travoes (300) comes before Filtros (50) even though its
            // quantity of 2 is below 10.
            Assert.Equal("AnaGraf Travoes:2/300,AnaGraf Filtros:10/50", r.Item1);
            // Seller 86 adds client 8602's brake pad: quantity 2 + 1 = 3, value 300 + 900 = 1200.
            Assert.Equal("AnaGraf Travoes:3/1200,AnaGraf Filtros:10/50", r.Item2);
            // Operator 8602 has only FT 860002 with lines, because his ENC has none.
            Assert.Equal("AnaGraf Travoes:1/900", r.Item3);
            // A client with no sales gives an empty list, so Count can be read without a null
            // check.
            Assert.Equal(0, r.Item4);
        }

        [Fact]
        public void MarcasMaisVendidas()
        {
            Vendas();
            var r = AspNet.Executa(() =>
            {
                var logic = new Marcas_Logic();
                Func<List<Model.AnaliseGrafica.MarcasTop10_Model>, string> texto = l => string.Join(",", l.Select(m => m.inMarca + ":" + m.teDescricao + ":" + m.moTotal.ToString("0")));
                return (texto(logic.TopMarcas(8602)), texto(logic.Vendedor_TopMarcas(86)), texto(logic.Operador_TopMarcas(8601)), logic.Vendedor_TopMarcas(85).Count);
            });
            Assert.Equal("8601:AnaGraf Bosch:900", r.Item1);
            // Seller 86 sums both invoices of this year: Bosch 300 + 900 = 1200, Mann 50.
            Assert.Equal("8601:AnaGraf Bosch:1200,8602:AnaGraf Mann:50", r.Item2);
            // Operator 8601 has only FT 860001 this year, and its two lines go to two different
            // brands.
            Assert.Equal("8601:AnaGraf Bosch:300,8602:AnaGraf Mann:50", r.Item3);
            // No client is seeded for seller 85, so nothing comes back.
            Assert.Equal(0, r.Item4);
        }

        /// <summary>
        /// Rui's order counts in the rankings but not in his totals (ENC is not among the analysed types).
        /// </summary>
        [Fact]
        public void OperadoresRankingECoresETotais()
        {
            Vendas();
            var r = AspNet.Executa(() =>
            {
                var logic = new Operadores_Logic();
                var ano = logic.TopVendasAnoAtual(2);
                var seis = logic.TopVendasUltimos6Meses(1);
                var mes = logic.DevolveOperadorVendas(8602).Single(t => t.inAno == DateTime.Now.Year && t.inMes == DateTime.Now.Month).moTotal;
                return (string.Join(",", ano.Select(o => o.byOperador + ":" + o.teNome + ":" + o.moTotal.ToString("0"))),
                    string.Join(";", ano.Select(o => o.GafricoBackgroung + "|" + o.GafricoBorder)),
                    string.Join(",", seis.Select(o => o.teNome)), mes, logic.DevolveOperadorVendas(8699).Count);
            });
            // Rui's 70000000000 is FT 860002 (40000000000) plus ENC 860003 (30000000000). Ana's
            // 50000000000 leaves out FT 860004, which is dated 13 months back.
            Assert.Equal("8602:AnaGraf Rui:70000000000,8601:AnaGraf Ana:50000000000", r.Item1);
            // Colours follow rank: first place gets the blue pair, second place the red pair.
            Assert.Equal("rgba(54, 162, 235, 0.2)|rgba(54, 162, 235, 1);rgba(255, 99, 132, 0.2)|rgba(255, 99, 132, 1)", r.Item2);
            // With one place asked for, the six-month ranking keeps only the top operator.
            Assert.Equal("AnaGraf Rui", r.Item3);
            // Rui's current-month total keeps FT 860002 alone.
            Assert.Equal(40000000000m, r.Item4);
            Assert.Equal(0, r.Item5);
        }

        /// <summary>
        /// Seller 86's sales this month, and the pending invoices (FA), receipts (FR) and delivery notes (GR) of his
        /// clients; seller 87's client is left out, and a seller with no clients totals nothing.
        /// </summary>
        [Fact]
        public void VendedoresVendasEPendentes()
        {
            Vendas();
            BaseDados.Executa("gestoc", "DELETE FROM tbCCCliPendentes WHERE inCliente BETWEEN 8600 AND 8699;" +
                "INSERT INTO tbCCCliPendentes (teDocTipo, inDocNumero, inCliente, dhDatEmissao, dhDatVencimento, moPendente) VALUES " +
                "('FA',860201,8601,'2026-01-05','2026-02-05',500),('FR',860202,8601,'2026-01-06','2026-01-06',120)," +
                "('GR',860203,8601,'2026-01-07','2026-02-07',80),('FA',860204,8602,'2026-01-09','2026-02-09',50),('FA',860205,8603,'2026-01-09','2026-02-09',1000)");
            var r = AspNet.Executa(() =>
            {
                var logic = new Vendedores_Logic();
                var mes = logic.DevolveVendedoresVendas(86).Single(t => t.inAno == DateTime.Now.Year && t.inMes == DateTime.Now.Month).moTotal;
                // The lists FA;, FR and GR feed TotalFa, TotalFR and TotalGuias in that order, as
                // the expected totals show.
                var p = logic.Vendedores_DevolvePendentes("AnaGraf", 0, "", null, null, 0, null, "", "FA;", "FR", "GR", false, 86);
                var nenhum = logic.Vendedores_DevolvePendentes("AnaGraf", 0, "", null, null, 0, null, "", "FA;", "FR", "GR", false, 85);
                return (mes, p.TotalFa + "/" + p.TotalFR + "/" + p.TotalGuias, nenhum.TotalFa + nenhum.TotalFR + nenhum.TotalGuias);
            });
            // Seller 86 this month: FT 860001 (50000000000) + FT 860002 (40000000000). ENC 860003
            // and the old FT 860004 stay out.
            Assert.Equal(90000000000m, r.Item1);
            // FA is 500 (client 8601) + 50 (client 8602); client 8603's 1000 belongs to seller 87.
            // Replacing commas keeps the check independent of the culture's decimal separator.
            Assert.Equal("550.00/120.00/80.00", r.Item2.Replace(',', '.'));
            Assert.Equal(0m, r.Item3);
        }

        [Fact]
        public void PendentesPorMes()
        {
            // This test does not call Vendas; it reseeds tbCCCliPendentes for clients 8600-8699,
            // the same rows VendedoresVendasEPendentes writes.
            BaseDados.Executa("gestoc", "DELETE FROM tbCCCliPendentes WHERE inCliente BETWEEN 8600 AND 8699;" +
                "INSERT INTO tbCCCliPendentes (teDocTipo, inDocNumero, inCliente, dhDatEmissao, dhDatVencimento, moPendente) VALUES " +
                "('FA',860301,8601,'2025-02-10','2025-03-10',500),('GR',860302,8601,'2025-02-20','2025-03-20',80),('FA',860303,8601,'2025-03-01','2025-04-01',120)," +
                "('FA',860304,8601,'2025-03-01','2025-05-01',0),('FA',860305,8602,'2025-03-01','2025-03-01',700)");
            var r = AspNet.Executa(() =>
            {
                var logic = new PendentesMes_Logic();
                return (string.Join(",", logic.DevolveRegistos(8601).Select(p => p.inAno + "-" + p.inMes + ":" + p.moPendente.ToString("0"))), logic.DevolveRegistos(8699).Count);
            });
            // Rows are grouped by due month, not by issue month: 500 and 80 fall due in March 2025
            // (580) and 120 in April. The zero-pending FA produces no May entry, and client 8602's
            // 700 is left out.
            Assert.Equal("2025-3:580,2025-4:120", r.Item1);
            Assert.Equal(0, r.Item2);
        }

        /// <summary>
        /// Client 8601's rappels: one on every article over the period of the old invoice, one on brake pads this year.
        /// </summary>
        [Fact]
        public void RapelDoCliente()
        {
            Vendas();
            BaseDados.Executa("gestoc", "DELETE FROM tbRapel WHERE teNome LIKE 'AnaGraf%';" +
                "INSERT INTO tbRapel (teNome, teEntidade_Tipo, inEntidade, dhData_Inicio, dhData_Fim, inFamilia, moTotal_Compras, moTotal_Quantidade) VALUES " +
                "('AnaGraf Travoes','Cliente',8601,MAKEDATE(YEAR(CURDATE()),1),MAKEDATE(YEAR(CURDATE()) + 1,1) - INTERVAL 1 DAY,8601,1000,10)," +
                "('AnaGraf Tudo','Cliente',8601,CURDATE() - INTERVAL 2 YEAR,CURDATE() - INTERVAL 1 YEAR,0,8000,0)," +
                "('AnaGraf Sul','Cliente',8602,MAKEDATE(YEAR(CURDATE()),1),MAKEDATE(YEAR(CURDATE()) + 1,1) - INTERVAL 1 DAY,0,100,0)");
            var r = AspNet.Executa(() =>
            {
                var logic = new Rapel_Logic();
                return (string.Join(",", logic.DevolveRegistos(8601).Select(x => x.teNome + ":" + x.moTotal_Compras.ToString("0") + ":" + x.moValor.ToString("0") + "/" + x.nuQuantidade.ToString("0"))),
                    logic.DevolveRegistos(8603).Count);
            });
            // AnaGraf Tudo (family 0, from two years back to one year back) takes only FT 860004:
            // 100 filters for 5000. AnaGraf Travoes (family 8601, this year) takes the 2 brake
            // pads of FT 860001 for 300. Client 8602's rappel is not listed.
            Assert.Equal("AnaGraf Tudo:8000:5000/100,AnaGraf Travoes:1000:300/2", r.Item1);
            Assert.Equal(0, r.Item2);
        }

        [Fact]
        public void RecebimentosDoCliente()
        {
            // Receipts are dated now so that they fall in the current month.
            BaseDados.Executa("gestoc", "DELETE FROM tbCCCliHistorico WHERE inDocNumero BETWEEN 860000 AND 869999;" +
                "INSERT INTO tbCCCliHistorico (teDocTipo, inDocNumero, inCliente, dhDatEmissao, dhDatVencimento, moTotal) VALUES " +
                "('RE',860401,8601,NOW(),NOW(),200),('RE',860402,8601,NOW(),NOW(),300),('RC',860403,8601,NOW(),NOW(),50)," +
                "('FA',860404,8601,NOW(),NOW(),1000),('RE',860405,8602,NOW(),NOW(),70)");
            var r = AspNet.Executa(() =>
            {
                var logic = new Recebimentos_Logic();
                // Types are passed as a semicolon list. RE 200 + RE 300 + RC 50 = 550, while the
                // FA of 1000 and client 8602's RE of 70 stay out.
                var mes = logic.DevolveRegistos(8601, "RE;RC").Single(t => t.inAno == DateTime.Now.Year && t.inMes == DateTime.Now.Month).moRecebido;
                // A type list that matches nothing gives no month rows.
                return (mes, logic.DevolveRegistos(8601, "XX").Count);
            });
            Assert.Equal(550m, r.Item1);
            Assert.Equal(0, r.Item2);
        }
    }
}
