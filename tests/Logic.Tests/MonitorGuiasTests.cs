/*
 * Checks the delivery-note monitor against a fixed data set. Each test first runs the Dados script
 * on the gestoc database, then calls the header and line logic inside AspNet.Executa and asserts
 * on strings built from the results. The first test reads headers, lines by position, lines to
 * collect, separated lines, external-supplier lines, invoice lines and orders. The second lists
 * suppliers, writes the collected flag and the employee of a line, and reads those columns back
 * with SQL.
 */
using System.Collections.Generic;
using System.Linq;
using Logic.MonitorGuias.Data.Classes;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/MonitorGuias: the delivery-note monitor (headers with pieces to collect, lines by level, suppliers, collecting and
    /// giving a line to an employee).
    /// </summary>
    public class MonitorGuiasTests
    {
        private const string Dados =
            "DELETE FROM tbCCCliDocumentos WHERE teCodigo IN ('W6GR','W6FT'); DELETE FROM tbClientes WHERE inCodigo = 96001;" +
            "DELETE FROM tbOperadores WHERE byNumero = 96; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo IN ('W6GR','W6FT');" +
            "DELETE FROM tbVendas_Guias_Linhas WHERE teDocumento_Tipo = 'W6GR'; DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'W6FT';" +
            "INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo) VALUES ('W6GR','Guia',1),('W6FT','Fatura',0);" +
            "INSERT INTO tbClientes (inCodigo, teNome, teCategoria) VALUES (96001,'Oficina Sul','A');" +
            "INSERT INTO tbOperadores (byNumero, teNome) VALUES (96,'Balcão');" +
            "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, byFilial, byOperador, teExpedicao, teMatricula) VALUES " +
            "('W6GR',1,96001,'2026-05-01',96,96,'CTT','96-GG-01'),('W6GR',2,96001,'2026-05-02',97,96,NULL,NULL),('W6FT',1,96001,'2026-05-01',96,96,NULL,NULL);" +
            "INSERT INTO tbVendas_Guias_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade, inNumero_Linha, teReferencia, tePosicao, teFornecedor, loFornecedor_Externo, loRecolhida, nuSeparados_Quantidade) VALUES " +
            "('W6GR',1,1,2,1,'FIL-01','B2','Bosch',1,0,2),('W6GR',1,2,1,2,'PAS-02','A1','Brembo',0,0,0),('W6GR',1,3,4,3,'OLE-03','C3',NULL,0,1,4),('W6GR',2,1,1,1,'FIL-01','B2','Bosch',1,0,0);" +
            "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inArtigo, nuQuantidade, inNumero_Linha, teReferencia, teFornecedor) VALUES ('W6FT',1,4,1,1,'ESC-04','Valeo')";

        [Fact]
        public void CabecalhosELinhasDasGuias()
        {
            BaseDados.Executa("gestoc", Dados);
            var r = AspNet.Executa(() =>
            {
                var tipos = new List<string> { "W6GR" };
                // Single() needs exactly one header, and guide 2 differs from guide 1 only in its
                // branch (97), so the 96 argument must leave guide 2 out.
                var cab = new CabecalhosGuiasLogic().DevolveRegistos(tipos, 96).Single();
                var logic = new LinhasGuiasLogic();
                // Sorted by position, the lines come back as A1, B2, C3 rather than in their line
                // order (B2, A1, C3).
                var porLocal = logic.DevolveRegistos(tipos, 1, "", new List<string>(), null, 96, null, null, "Localizacao");
                var recolha = logic.DevolveRegistos_Recolha(tipos, 0, "", new List<string> { "Brembo" }, null, 0, null, null, "");
                var separadas = logic.DevolveGuias(tipos, 1, "", new List<string>(), null, 0, false, true, "");
                var externas = logic.DevolveRegistos(tipos, 0, "", new List<string>(), true, 96, null, null, "Referencia");
                return (cab.NomeCliente + ";" + cab.NomeOperador + ";" + cab.Expedicao + ";" + cab.Categoria + ";" + cab.TotalPecasRecolher + "/" + cab.TotalPecasRecolhidas,
                    string.Join(",", porLocal.Select(l => l.Localizacao + ":" + l.Referencia + ":" + l.NivelDocumento)),
                    string.Join(",", recolha.Select(l => l.Documento + "/" + l.NumeroLinha)),
                    string.Join(",", separadas.Select(l => l.Referencia + ":" + l.Matricula)),
                    string.Join(",", externas.Select(l => l.ReferenciaFornecedor ?? l.Referencia)),
                    logic.DevolveLinhas(new List<string> { "W6FT" }, 1, "", new List<string>(), null, 96, null, null, "").Single().Designacao ?? "",
                    logic.DevolveEncomendas(tipos, 1, "", new List<string>(), null, 96, null, null, "").Count);
            });
            Assert.Equal("Oficina Sul;Balcão;CTT;A;2/1", r.Item1);
            Assert.Equal("A1:PAS-02:1,B2:FIL-01:1,C3:OLE-03:1", r.Item2);
            Assert.Equal("W6GR 1/1,W6GR 2/1", r.Item3);
            Assert.Equal("FIL-01:96-GG-01", r.Item4);
            Assert.Equal("FIL-01", r.Item5);
            // The invoice line is inserted with no designation, so the ?? turns the null into the
            // expected empty string.
            Assert.Equal("", r.Item6);
            // The data set has no order rows, so the count is zero.
            Assert.Equal(0, r.Item7);
        }

        [Fact]
        public void FornecedoresRecolhaEFuncionarioDaLinha()
        {
            BaseDados.Executa("gestoc", Dados);
            var r = AspNet.Executa(() =>
            {
                var logic = new LinhasGuiasLogic();
                // Tuple elements are evaluated left to right, so the two writes run after the
                // supplier queries and the failing call runs last.
                return (string.Join(",", logic.Devolve_Fornecedores(new List<string> { "W6GR", "W6FT" }, 0, "", new List<string> { "Brembo" }, null, 0)),
                    string.Join(",", logic.Devolve_Fornecedores(new List<string> { "W6GR" }, 0, "", new List<string>(), false, 96)),
                    logic.AlteraLinhaRecolhida(1, "W6GR", 1, 2, 96),
                    logic.AlteraLinhaFuncionario(1, "W6FT", 0, 1, 9601),
                    logic.AlteraLinhaRecolhida(1, "W6GR", 1, 9, 96));
            });
            // Bosch appears once although two lines carry it, and the invoice's Valeo line is
            // included. The listed Brembo and the line with no supplier are absent.
            Assert.Equal("Valeo,Bosch", r.Item1);
            Assert.Equal("Brembo", r.Item2);
            Assert.True(r.Item3);
            Assert.True(r.Item4);
            Assert.False(r.Item5);
            Assert.Equal("1;96", BaseDados.Escalar("gestoc", "SELECT CONCAT(loRecolhida, ';', inOperador_Recolha) FROM tbVendas_Guias_Linhas WHERE teDocumento_Tipo = 'W6GR' AND inDocumento_Numero = 1 AND inNumero_Linha = 2 AND dhData_Recolha IS NOT NULL"));
            Assert.Equal(9601, System.Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inFuncionario FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'W6FT'")));
        }
    }
}
