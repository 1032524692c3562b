using Logic.DllGestoc;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/DllGestoc: the tax authority's transport code of a delivery note, asked of the service's replacement (stubs/Assinaturas).
    /// </summary>
    public class DllGestocTests
    {
        /// <summary>
        /// The request of a delivery note with its line is taken (the job then ends with no message, as its last lines are
        /// written); one without lines is refused by the service, and a branch without the company key never asks.
        /// </summary>
        [Fact]
        public void CodigoATDaGuiaPedidoERecusado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbVendas_Guias_Linhas WHERE teGuia_Tipo = 'DGGT'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'DGGT';" +
                "DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'DGGT'; INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo, teDocumento_Fiscal) VALUES ('DGGT', 'Guia DG', 1, 'GT');" +
                "DELETE FROM tbEmpresas WHERE byCodigo IN (61, 62); INSERT INTO tbEmpresas (byCodigo, teDesignacao_Primeira, tePrefixo, teContribuinte, teMorada, teLocalidade, teCodigo_Postal) VALUES " +
                "(61, 'Peças DG', 'A', '506100001', 'Rua DG', 'Braga', '4700-001'), (62, 'Peças DG Norte', 'B', '506200002', 'Rua DG 2', 'Porto', '4000-001');" +
                "REPLACE INTO tbGlobais (teDesignacao, teValor) VALUES ('Empresa;Saft;506100001', 'pecasdg;506100001'); DELETE FROM tbGlobais WHERE teDesignacao = 'Empresa;Saft;506200002';" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, byTipo, byFilial, inEntidade, teContribuinte, dhData_Emissao) VALUES " +
                "('DGGT', 1, 1, 61, 0, '999999990', '2026-03-02'), ('DGGT', 2, 1, 61, 0, '999999990', '2026-03-02'), ('DGGT', 3, 1, 62, 0, '999999990', '2026-03-02');" +
                "INSERT INTO tbVendas_Guias_Linhas (teGuia_Tipo, inGuia_Numero, teDescricao, nuQuantidade, teUnidade, moPreco_Unitario_Descontado) VALUES ('DGGT', 1, 'Filtro', 2, 'UN', 10)");
            var respostas = AspNet.Executa(() =>
            {
                var codice = new Codice_0047501();
                string Pede(int numero) => codice.CodigoAT(numero, "DGGT", "Rua DG", "4700-001", "Braga", "Peças DG", "Rua Cliente", "4000-002", "Porto", "Cliente", out string m) + ":" + m;
                return new[] { Pede(1), Pede(2), Pede(3) };
            });
            Assert.Equal("False:", respostas[0]);
            Assert.Equal("False:Erro ao gerar o Código AT. Não foi possivél enviar o pedido para obter o Código AT.", respostas[1]);
            Assert.Equal("False:Erro ao gerar o Código AT. Esta Filial não têm chave.", respostas[2]);
        }
    }
}
