/*
 * Integrates one online order through ObneTixLogic.IntegraEncomendas against a seeded gestoc
 * database, then checks the stored sales header and line and the refusal of an order whose
 * operator is not found. The setup SQL deletes and reinserts every row it depends on, so each run
 * starts from the same data. Both integration calls run inside AspNet.Executa and return their
 * results as a tuple, so the assertions run afterwards against the database.
 */
using System;
using System.Collections.Generic;
using Logic.ObneTix;
using Model.ObneTix;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/ObneTix: an online order integrated as a sales document (the type named by ObneTix_DocuemntosGerarEncomenda) with its lines,
    /// whose articles are found by the catalogue's brand id (tbMarcas.inTecdoc) and reference.
    /// </summary>
    public class ObneTixTests
    {
        [Fact]
        public void EncomendaIntegradaComAsLinhasEOperadorDesconhecidoRecusado()
        {
            // The brand row links catalogue id 19851 to brand 9861, and that brand's article has
            // teReferencia_Tecdoc 'OT100'. This is how the order line, which carries only
            // MarcaTecdoc 19851 and ReferenciaTecdoc 'OT100', reaches article 9851 with reference
            // 'OT-100' and designation 'Pastilhas'. INSERT IGNORE leaves an existing global value
            // untouched.
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Encomendas_Linhas WHERE inEntidade = 9851; DELETE FROM tbVendas_Cabecalhos WHERE inEntidade = 9851;" +
                "DELETE FROM tbClientes WHERE inCodigo = 9851; INSERT INTO tbClientes (inCodigo, teNome, teContacto, teTelefone, teContribuinte) VALUES (9851, 'Cliente ObneTix', 'Ana', '229850000', '985100001');" +
                "DELETE FROM tbRestricoes WHERE inEntidade = 9851; INSERT INTO tbRestricoes (teEntidade_Tipo, inEntidade, byTipo, byCondicao_Pagamento) VALUES ('Clientes', 9851, 1, 98);" +
                "DELETE FROM tbCondicoes_Pagamento WHERE byCodigo = 98; INSERT INTO tbCondicoes_Pagamento (byCodigo, teDescricao, byValor) VALUES (98, '30 dias', 30);" +
                "DELETE FROM tbExpedicoes WHERE byCodigo = 98; INSERT INTO tbExpedicoes (byCodigo, teDescricao) VALUES (98, 'Transportadora');" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'ENC'; INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo) VALUES ('ENC', 'Encomenda', 2);" +
                "DELETE FROM tbDocumentos_Serie WHERE teDocumento_Tipo = 'ENC' AND byFilial = 98; INSERT INTO tbDocumentos_Serie (teTipo_Entidade, teDocumento_Tipo, byFilial, teSerie, teCodigo_Unico_Validacao, inNumerador) VALUES ('Clientes','ENC',98,'OT','ATCUD98',985000);" +
                "DELETE FROM tbOperadores WHERE byNumero = 98; INSERT INTO tbOperadores (byNumero, byCodigo, teNome) VALUES (98, 98, 'Operador ObneTix');" +
                "DELETE FROM tbArmazens WHERE byCodigo = 98; INSERT INTO tbArmazens (byCodigo, teDescricao, byFilial) VALUES (98, 'Armazém ObneTix', 98);" +
                "INSERT IGNORE INTO tbGlobais (teDesignacao, teValor) VALUES ('Gestoc_1004_Predefinida', '23');" +
                "DELETE FROM tbMarcas WHERE inCodigo = 9861; INSERT INTO tbMarcas (inCodigo, teDescricao, loTecdoc, inTecdoc) VALUES (9861, 'Marca ObneTix', 1, 19851);" +
                "DELETE FROM tbArtigos WHERE inNumero = 9851; INSERT INTO tbArtigos (inNumero, teReferencia, teDesignacao, inMarca, teReferencia_Tecdoc) VALUES (9851, 'OT-100', 'Pastilhas', 9861, 'OT100')");
            var (numero, mensagem, recusado, mensagemRecusa) = AspNet.Executa(() =>
            {
                var logic = new ObneTixLogic();
                // Line amounts are passed in already computed, and the asserted line values match
                // them: unit discount 1.00 is PrecoUnitario 10 minus PrecoUnitarioDescontado 9,
                // and unit VAT 2.07 is TotalIva 4.14 divided by Quantidade 2.
                var linhas = new List<LinhasModel> { new LinhasModel { MarcaTecdoc = 19851, ReferenciaTecdoc = "OT100", Quantidade = 2, PrecoUnitario = 10, PrecoUnitarioDescontado = 9,
                    Desconto = 10, TotalIliquido = 20, TotalDescontos = 2, TotalIva = 4.14m, Total = 18 } };
                // With an empty Requisicao, the header is expected to store 'ENCOMENDAS ONLINE' as
                // teRequisicao. Matricula lands in teProcesso, and IdMetodoEnvio 98 gives both
                // byExpedicao and its description 'Transportadora'.
                var n = logic.IntegraEncomendas(new CabecalhosModel { IdCliente = 9851, IdArmazem = 98, IdMetodoEnvio = 98, IdOperador = 98, Requisicao = "",
                    Observacoes = "Entregar de manhã", Matricula = "98-OT-01" }, linhas, out string m);
                // This call uses the same client and lines but operator 97, which the setup does
                // not create. It is expected to return 0 with the message 'Operador não
                // identificado!' and to write no header.
                var r = logic.IntegraEncomendas(new CabecalhosModel { IdCliente = 9851, IdArmazem = 98, IdMetodoEnvio = 98, IdOperador = 97, Requisicao = "R1" }, linhas, out string mr);
                return (n, m, r, mr);
            });
            Assert.Equal("OK", mensagem);
            Assert.True(numero > 0);
            // moTotal_Liquido 18.00 equals the line's Total, and teNome is expected to hold the
            // client name from tbClientes.
            Assert.Equal("ENCOMENDAS ONLINE;Cliente ObneTix;18.00;98-OT-01;98;Transportadora", BaseDados.Escalar("gestoc",
                "SELECT CONCAT(teRequisicao, ';', teNome, ';', FORMAT(moTotal_Liquido, 2), ';', teProcesso, ';', byExpedicao, ';', teExpedicao_Descricao) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'ENC' AND inDocumento_Numero = " + numero));
            Assert.Equal("OT-100;Pastilhas;2;1.00;2.07", BaseDados.Escalar("gestoc",
                "SELECT CONCAT(teReferencia, ';', teDescricao, ';', FORMAT(nuQuantidade, 0), ';', FORMAT(moDesconto_Linha_Unitario_Valor, 2), ';', FORMAT(moIva_Unitario_Valor, 2)) FROM tbVendas_Encomendas_Linhas WHERE teEncomenda_Tipo = 'ENC' AND inEncomenda_Numero = " + numero));
            Assert.Equal(0, recusado);
            Assert.Equal("Operador não identificado!", mensagemRecusa);
            // Both calls used client 9851, so exactly one header for that client shows the refused
            // call stored nothing.
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbVendas_Cabecalhos WHERE inEntidade = 9851")));
            // This clean-up runs only when every assertion above passes; the deletes at the start
            // keep the next run independent of any leftovers.
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Encomendas_Linhas WHERE inEntidade = 9851; DELETE FROM tbVendas_Cabecalhos WHERE inEntidade = 9851;" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'ENC'; DELETE FROM tbDocumentos_Serie WHERE teDocumento_Tipo = 'ENC' AND byFilial = 98");
        }
    }
}
