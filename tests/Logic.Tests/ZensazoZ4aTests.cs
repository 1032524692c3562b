using System;
using System.Linq;
using Logic.Zensazo;
using Model.Gestoc;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// Group Z4 (first half): other current accounts, accounting documents and movements, payment
    /// terms and methods, cash drawers, VAT, tables.
    /// </summary>
    public class ZensazoZ4aTests
    {
        [Fact]
        public void CCOutDocumentosFiltradosEAlterados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCOutDocumentos; INSERT INTO tbCCOutDocumentos VALUES " +
                "('RD','Recebimentos diversos',5,'5','1;4;4;2;5;5'),('PD','Pagamentos diversos',2,'2','1;2;2')");
            var (diversos, rd, nenhum, alterado, (recusado, mensagem)) = AspNet.Executa(() =>
            {
                var logic = new tbCCOutDocumentos_Logic();
                var doc = logic.DevolveRegistos("RD", "").Single();
                doc.inNumerador = 6;
                var ok = logic.AlteraRegisto(doc, out _);
                var falha = logic.AlteraRegisto(new tbCCOutDocumentos_Model { teCodigo = "ZZ", teDescricao = "x" }, out string msg);
                return (logic.DevolveRegistos("", "diversos").Count, doc.teDescricao, logic.DevolveRegistos("ZZ", "").Count, ok, (falha, msg));
            });
            Assert.Equal(2, diversos);
            Assert.Equal("Recebimentos diversos", rd);
            Assert.Equal(0, nenhum);
            Assert.True(alterado);
            Assert.Equal(6, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbCCOutDocumentos WHERE teCodigo = 'RD'")));
            Assert.False(recusado);
            Assert.Contains("ZZ", mensagem);
        }

        [Fact]
        public void CCOutHistoricoLancaLinhasEMovimentoDeCaixa()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCCOutDocumentos; DELETE FROM tbCCOutHistorico; DELETE FROM tbFinanceiros_Linhas; " +
                "DELETE FROM tbConMovimentos WHERE teMovTipo = '1'; DELETE FROM tbConDocumentos WHERE teCodigo = '1'; " +
                "INSERT INTO tbCCOutDocumentos VALUES ('RD','Recebimentos diversos',40,'40','1;40;40;2;17;17'); " +
                "INSERT INTO tbConDocumentos (teCodigo, byNumero, teDescricao, inNumerador) VALUES ('1',1,'Caixa',10); " +
                "INSERT INTO tbCCOutHistorico (inOrdem, teDocTipo, inDocNumero, dhData_Execucao, byFilial) VALUES " +
                "(1,'RD',16,'2026-01-10',2),(2,'RD',17,'2026-02-10',2),(3,'PD',2,'2026-02-11',1)");
            var (numero, recusado, (pagina2, total), (fevereiro, totalFevereiro), nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbCCOutHistorico_Logic();
                var n = logic.AdicionaRegisto(new tbCCOutHistorico_Model
                {
                    teDocTipo = "RD", byFilial = 2, byOperador_Numero = 3, teDescricao = "Venda de sucata",
                    nmRubricaMovimento = 12, moTotal = 50, moDebito = 50, dhData_Execucao = new DateTime(2026, 3, 1)
                }, out _);
                var falha = logic.AdicionaRegisto(new tbCCOutHistorico_Model { teDocTipo = "XX", byFilial = 2 }, out _);
                var pagina = logic.DevolveRegistos("RD", 0, DateTime.MinValue, DateTime.MinValue, 2, 2, out int t, 2, 0);
                var fev = logic.DevolveRegistos("", 0, new DateTime(2026, 2, 1), new DateTime(2026, 2, 10), null, null, out int tf, 0, 0);
                return (n, falha, (pagina.Single().inDocNumero, t), (fev.Single().inDocNumero, tf),
                    logic.DevolveRegistos("XX", 0, DateTime.MinValue, DateTime.MinValue, 1, 10, out _, 0, 0).Count);
            });
            Assert.Equal(18, numero);
            Assert.Equal(0, recusado);
            Assert.Equal((16, 3), (pagina2, total));
            Assert.Equal((17, 1), (fevereiro, totalFevereiro));
            Assert.Equal(0, nenhum);
            Assert.Equal("1;40;40;2;18;18", BaseDados.Escalar("gestoc", "SELECT teFiliais_Numeradores FROM tbCCOutDocumentos WHERE teCodigo = 'RD'"));
            Assert.Equal("Venda de sucata", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbCCOutHistorico WHERE teDocTipo = 'RD' AND inDocNumero = 18"));
            Assert.Equal("12:50.00:0.00,70:0.00:50.00", BaseDados.Escalar("gestoc",
                "SELECT GROUP_CONCAT(CONCAT(inRubrica, ':', moPagar, ':', moReceber) ORDER BY inLinha) FROM tbFinanceiros_Linhas WHERE teCabecalho_Tipo = 'RD' AND inCabecalho_Numero = 18"));
            Assert.Equal("0.00:50.00", BaseDados.Escalar("gestoc", "SELECT CONCAT(moDebito, ':', moCredito) FROM tbConMovimentos WHERE teMovTipo = '1' AND inMovNumero = 11 AND teDocTipo = 'RD' AND inDocNumero = 18"));
            Assert.Equal(11, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbConDocumentos WHERE teCodigo = '1' AND byNumero = 1")));
        }

        [Fact]
        public void ConDocumentosFiltradosEAtualizados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbConDocumentos WHERE teCodigo IN ('CX','BC'); INSERT INTO tbConDocumentos " +
                "(teCodigo, byNumero, teDescricao, inNumerador, loCaixa) VALUES ('CX',1,'Caixa',7,1),('CX',2,'Caixa 2',3,1),('BC',1,'Banco',9,0)");
            var (caixas, caixa2, nenhum, atualizado, (recusado, mensagem)) = AspNet.Executa(() =>
            {
                var logic = new tbConDocumentos_Logic();
                var ok = logic.AtualizaRegisto(new tbConDocumentos_Model { teCodigo = "CX", byNumero = 2, inNumerador = 4 }, out _);
                var falha = logic.AtualizaRegisto(new tbConDocumentos_Model { teCodigo = "ZZ", byNumero = 1, inNumerador = 1 }, out string msg);
                return (logic.DevolveRegistos("CX", 0).Count, logic.DevolveRegistos("CX", 2).Single().teDescricao, logic.DevolveRegistos("ZZ", 0).Count, ok, (falha, msg));
            });
            Assert.Equal(2, caixas);
            Assert.Equal("Caixa 2", caixa2);
            Assert.Equal(0, nenhum);
            Assert.True(atualizado);
            Assert.Equal(4, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbConDocumentos WHERE teCodigo = 'CX' AND byNumero = 2")));
            Assert.False(recusado);
            Assert.Contains("ZZ", mensagem);
        }

        [Fact]
        public void ConMovimentosAdicionadosFiltradosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbConMovimentos WHERE teMovTipo IN ('CX','BC')");
            var (doDocumento, caixa, nenhum, (duplicado, mensagem), apagado, apagadoOutraVez) = AspNet.Executa(() =>
            {
                var logic = new tbConMovimentos_Logic();
                logic.AdicionaRegisto(new tbConMovimentos_Model { teMovTipo = "CX", inMovNumero = 1, teDocTipo = "FT", inDocNumero = 5, moDebito = 10, dhData = DateTime.Now }, out _);
                logic.AdicionaRegisto(new tbConMovimentos_Model { teMovTipo = "CX", inMovNumero = 2, teDocTipo = "FT", inDocNumero = 6, moDebito = 20 }, out _);
                logic.AdicionaRegisto(new tbConMovimentos_Model { teMovTipo = "BC", inMovNumero = 1, teDocTipo = "FT", inDocNumero = 5, moCredito = 5 }, out _);
                var repetido = logic.AdicionaRegisto(new tbConMovimentos_Model { teMovTipo = "CX", inMovNumero = 2 }, out string msg);
                var doc = string.Join(",", logic.DevolveRegistos("", 0, 5, "FT").Select(m => m.teMovTipo + m.moDebito.ToString("0") + "/" + m.moCredito.ToString("0")));
                var cx = logic.DevolveRegistos("CX", 0, 0, "").Count;
                var vazio = logic.DevolveRegistos("ZZ", 0, 0, "").Count;
                var apaga = logic.ApagaRegisto(new tbConMovimentos_Model { teMovTipo = "CX", inMovNumero = 1 }, out _);
                return (doc, cx, vazio, (repetido, msg), apaga, logic.ApagaRegisto(new tbConMovimentos_Model { teMovTipo = "CX", inMovNumero = 1 }, out _));
            });
            Assert.Equal("BC0/5,CX10/0", doDocumento);
            Assert.Equal(2, caixa);
            Assert.Equal(0, nenhum);
            Assert.False(duplicado);
            Assert.Contains("Duplicate", mensagem);
            Assert.True(apagado);
            Assert.False(apagadoOutraVez);
            Assert.Equal("2", BaseDados.Escalar("gestoc", "SELECT GROUP_CONCAT(inMovNumero) FROM tbConMovimentos WHERE teMovTipo = 'CX'"));
        }

        [Fact]
        public void ConRubricasAdicionadasELidas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbConRubricas; INSERT INTO tbConRubricas VALUES (12,'Vendas diversas',1,'NUMERARIO')");
            var (adicionada, lida, todas, nenhuma, (recusada, mensagem)) = AspNet.Executa(() =>
            {
                var logic = new tbConRubricas_Logic();
                var ok = logic.AdicionaRegisto(new tbConRubricas_Model { inCodigo = 70, teDescricao = "Caixa", byGrupo = 1, teGruDescricao = "NUMERARIO" }, out _);
                var falha = logic.AdicionaRegisto(new tbConRubricas_Model { inCodigo = 12, teDescricao = "Outra" }, out string msg);
                return (ok, logic.DevolveRegistos(70).Single().teDescricao, logic.DevolveRegistos(0).Count, logic.DevolveRegistos(99).Count, (falha, msg));
            });
            Assert.True(adicionada);
            Assert.Equal("Caixa", lida);
            Assert.Equal(2, todas);
            Assert.Equal(0, nenhuma);
            Assert.False(recusada);
            Assert.Contains("Duplicate", mensagem);
            Assert.Equal("Vendas diversas", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbConRubricas WHERE inCodigo = 12"));
        }

        [Fact]
        public void FinanceirosLinhasNumeradasAdicionadasEFiltradas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbFinanceiros_Linhas");
            var (primeiro, seguinte, doCabecalho, linha2, nenhuma, recusada) = AspNet.Executa(() =>
            {
                var logic = new tbFinanceiros_Linhas_Logic();
                var codigo = logic.GetMaxInCodigo();
                logic.AdicionaRegisto(new tbFinanceiros_Linhas_Model { inCodigo = codigo, inLinha = 1, teCabecalho_Tipo = "RD", inCabecalho_Numero = 18, moPagar = 50 }, out _);
                logic.AdicionaRegisto(new tbFinanceiros_Linhas_Model { inCodigo = codigo, inLinha = 2, teCabecalho_Tipo = "RD", inCabecalho_Numero = 18, moReceber = 50, loContrapartida = true }, out _);
                var falha = logic.AdicionaRegisto(new tbFinanceiros_Linhas_Model { inCodigo = codigo, inLinha = 2 }, out _);
                return (codigo, logic.GetMaxInCodigo(), logic.DevolveRegistos(0, 0, "RD", 18).Count,
                    logic.DevolveRegistos(codigo, 2, "", 0).Single().loContrapartida, logic.DevolveRegistos(0, 0, "ZZ", 0).Count, falha);
            });
            Assert.Equal(1, primeiro);
            Assert.Equal(2, seguinte);
            Assert.Equal(2, doCabecalho);
            Assert.True(linha2);
            Assert.Equal(0, nenhuma);
            Assert.False(recusada);
            Assert.Equal(50m, BaseDados.Escalar("gestoc", "SELECT SUM(moReceber) FROM tbFinanceiros_Linhas"));
        }

        [Fact]
        public void CondicoesPagamentoPorCodigo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCondicoes_Pagamento; INSERT INTO tbCondicoes_Pagamento VALUES (1,'Pronto pagamento',0),(2,'30 dias',30)");
            var (dias, todas, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbCondicoes_Pagamento_Logic();
                return (logic.DevolveRegistos(2).Single().byValor, logic.DevolveRegistos(0).Count, logic.DevolveRegistos(9).Count);
            });
            Assert.Equal(30, dias);
            Assert.Equal(2, todas);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void MeiosLiquidacaoPorCodigoEFlags()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMeiLiquidacao; INSERT INTO tbMeiLiquidacao (byCodigo, teDescricao, loFinanceira, loWeb_Ativo, teConta) VALUES " +
                "(1,'Numerário',1,1,'CX'),(2,'Multibanco',1,0,'BC'),(3,'Cheque',0,0,'CH')");
            var (conta, financeiras, web, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbMeiLiquidacao_Logic();
                return (logic.DevolveRegistos(2).Single().teConta, logic.DevolveRegistos(0, true, null).Count,
                    string.Join(",", logic.DevolveRegistos(0, true, true).Select(m => m.teDescricao)), logic.DevolveRegistos(9, null, null).Count);
            });
            Assert.Equal("BC", conta);
            Assert.Equal(2, financeiras);
            Assert.Equal("Numerário", web);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void GavetasPorDescricaoEFilial()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbGavetas; INSERT INTO tbGavetas VALUES (1,'Gaveta loja',1),(2,'Gaveta oficina',1),(3,'Gaveta loja',2)");
            var (loja, filial1, lojaFilial2, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbGavetas_Logic();
                return (logic.DevolveRegistos(0, "loja", 0).Count, logic.DevolveRegistos(0, "", 1).Count,
                    logic.DevolveRegistos(0, "loja", 2).Single().inCodigo, logic.DevolveRegistos(0, "armazém", 0).Count);
            });
            Assert.Equal(2, loja);
            Assert.Equal(2, filial1);
            Assert.Equal(3, lojaFilial2);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void TiposContasFiltradosEPaginados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbTipos_Contas; INSERT INTO tbTipos_Contas VALUES (1,'Conta corrente'),(2,'Conta poupança'),(3,'Caixa'),(4,'Conta cartão')");
            var (contas, pagina2, codigo, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbTipos_Contas_Logic();
                return (logic.DevolveRegistos(0, "Conta", null, null).Count, string.Join(",", logic.DevolveRegistos(0, "", 2, 3).Select(t => t.teDescricao)),
                    logic.DevolveRegistos(3, "", null, null).Single().teDescricao, logic.DevolveRegistos(0, "Prazo", 1, 10).Count);
            });
            Assert.Equal(3, contas);
            Assert.Equal("Conta cartão", pagina2);
            Assert.Equal("Caixa", codigo);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void CentrosCustoTodosOuNenhum()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCentros_Custo");
            var vazio = AspNet.Executa(() => new tbCentros_Custo_Logic().DevolveRegistos().Count);
            BaseDados.Executa("gestoc", "INSERT INTO tbCentros_Custo VALUES (2,'Oficina'),(1,'Loja')");
            var todos = AspNet.Executa(() => string.Join(",", new tbCentros_Custo_Logic().DevolveRegistos().Select(c => c.teDescricao)));
            Assert.Equal(0, vazio);
            Assert.Equal("Loja,Oficina", todos);
        }

        [Fact]
        public void IvaPorTaxaDescricaoEPagina()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbIva; INSERT INTO tbIva VALUES (1,'Normal',23),(2,'Intermédia',13),(3,'Reduzida',6),(4,'Isento',0)");
            var (normal, pagina2, reduzida, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbIva_Logic();
                return (logic.DevolveRegistos(23m, string.Empty, 1, 1).Single().byCodigo, string.Join(",", logic.DevolveRegistos(null, "", 2, 2).Select(i => i.byCodigo)),
                    logic.DevolveRegistos(null, "Reduz", null, null).Single().nuTaxa, logic.DevolveRegistos(99m, "", null, null).Count);
            });
            Assert.Equal(1, normal);
            Assert.Equal("3,4", pagina2);
            Assert.Equal(6m, reduzida);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void MesasFiltradasEAtualizadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMesas; INSERT INTO tbMesas VALUES (1,'M1','Janela',1,1,0),(2,'M2','Balcão',1,2,0),(3,'M1','Esplanada',2,1,0)");
            var (m1, zona2, nenhuma, atualizada, (recusada, mensagem)) = AspNet.Executa(() =>
            {
                var logic = new tbMesas_Logic();
                var mesa = logic.DevolveRegistos(2, "", 0, 0).Single();
                mesa.loOcupada = true;
                var ok = logic.AtualizaRegisto(mesa, out _);
                var falha = logic.AtualizaRegisto(new tbMesas_Model { inCodigo = 9, teCodigo = "M9" }, out string msg);
                return (logic.DevolveRegistos(0, "M1", 0, 0).Count, logic.DevolveRegistos(0, "", 1, 2).Single().teDescricao,
                    logic.DevolveRegistos(0, "", 3, 0).Count, ok, (falha, msg));
            });
            Assert.Equal(2, m1);
            Assert.Equal("Balcão", zona2);
            Assert.Equal(0, nenhuma);
            Assert.True(atualizada);
            Assert.Equal(1, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT loOcupada FROM tbMesas WHERE inCodigo = 2")));
            Assert.False(recusada);
            Assert.Contains("9", mensagem);
        }

        [Fact]
        public void GavetaMovimentoNumeradoPeloDocumento()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbGaveta_Movimentos; DELETE FROM tbCCCliDocumentos WHERE teCodigo = 'GV';" +
                "INSERT INTO tbCCCliDocumentos (teCodigo, teDescricao, inNumerador, teFiliais_Numeradores) VALUES ('GV','Gaveta',40,'1;40;40;2;17;17')");
            var (criado, numero, ultimo, (recusado, mensagem)) = AspNet.Executa(() =>
            {
                var logic = new tbGaveta_Movimentos_Logic();
                var ok = logic.AdicionaRegisto(new tbGaveta_Movimentos_Model { teDocumento_Tipo = "GV", inFilial = 2, inCaixa = 1, byOperador = 3, dhData = DateTime.Today, moValor = 20 }, out _);
                var falha = logic.AdicionaRegisto(new tbGaveta_Movimentos_Model { teDocumento_Tipo = "ZZ", inFilial = 2 }, out string msg);
                return (ok, logic.DevolveRegistos(0, "GV", 0, 2, null, 0, null, null).Single().inDocumento_Numero,
                    logic.DevolveUltimoMovimento(2, 1, 3).moValor, (falha, msg));
            });
            Assert.True(criado);
            Assert.Equal(18, numero);
            Assert.Equal(20m, ultimo);
            Assert.Equal("1;40;40;2;18;18", BaseDados.Escalar("gestoc", "SELECT teFiliais_Numeradores FROM tbCCCliDocumentos WHERE teCodigo = 'GV'"));
            Assert.False(recusado);
            Assert.Equal("", mensagem);
        }
    }
}
