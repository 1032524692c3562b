using System;
using System.Collections.Generic;
using Logic.GestocHistorico;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.GestocHistorico;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/GestocHistorico: what is kept of a cancelled sales document (database gestochistorico).
    /// </summary>
    public class GestocHistoricoTests
    {
        [Fact]
        public void RemocaoCabecalhoELinhasGuardadosNoHistorico()
        {
            // Rows of type Z1HF left by an earlier run are removed first, so the lookups and the
            // GROUP_CONCAT below see only the rows written here.
            BaseDados.Executa("gestochistorico", "DELETE FROM tbRemocoes WHERE teDocumento_tipo = 'Z1HF'; DELETE FROM tbVendas_CabecalhoHistorico WHERE teDocumento_Tipo = 'Z1HF';" +
                "DELETE FROM tbVendas_LinhasHistorico WHERE teDocumento_Tipo = 'Z1HF'");
            var (remocao, id, linhas, semLinhas, mensagem) = AspNet.Executa(() =>
            {
                // All three Logic classes take the connection string from the
                // Global_ConnectionHistorico setting, so they write to the database the final
                // queries read.
                var con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionHistorico").Valor;
                var ok = new tbRemocoes_Logic(con).AdicionaRegisto(new tbRemocoes_Model { teDocumento_tipo = "Z1HF", inDocumento_Numero = 12, byOperador = 3, moTotal = 45.5m, dhData = new DateTime(2026, 3, 1), dhData_Documento = new DateTime(2026, 2, 27) }, out _);
                var novo = new tbVendas_CabecalhoHistorico_Logic(con).AdicionaRegisto(new tbVendas_CabecalhoHistorico_Model { teDocumento_Tipo = "Z1HF", inDocumento_Numero = 12, teTipo = "Remoção", dhData_Emissao = new DateTime(2026, 2, 27) }, out _, null);
                var logicLinhas = new tbVendas_LinhasHistorico_Logic(con);
                var guardou = logicLinhas.AdicionaLinha(new List<tbVendas_LinhasHistorico_Model> {
                    new tbVendas_LinhasHistorico_Model { teDocumento_Tipo = "Z1HF", inDocumento_Numero = 12, inNumero_Linha = 1, teReferencia = "Z1-FLT" },
                    new tbVendas_LinhasHistorico_Model { teDocumento_Tipo = "Z1HF", inDocumento_Numero = 12, inNumero_Linha = 2, teReferencia = "Z1-PAS" } }, out _);
                // An empty list is refused: it must return false with "Sem linhas a registar", not
                // succeed while adding nothing.
                var vazio = logicLinhas.AdicionaLinha(new List<tbVendas_LinhasHistorico_Model>(), out string msg);
                return (ok, novo, guardou, vazio, msg);
            });
            Assert.True(remocao);
            Assert.True(id > 0);
            Assert.True(linhas);
            Assert.False(semLinhas);
            Assert.Equal("Sem linhas a registar", mensagem);
            Assert.Equal(45.5m, Convert.ToDecimal(BaseDados.Escalar("gestochistorico", "SELECT moTotal FROM tbRemocoes WHERE teDocumento_tipo = 'Z1HF' AND inDocumento_Numero = 12")));
            Assert.Equal("Remoção", BaseDados.Escalar("gestochistorico", "SELECT teTipo FROM tbVendas_CabecalhoHistorico WHERE inCodigo = " + id));
            // GROUP_CONCAT ordered by inNumero_Linha shows that both lines were stored, and in
            // line order, 1 then 2.
            Assert.Equal("Z1-FLT,Z1-PAS", BaseDados.Escalar("gestochistorico", "SELECT GROUP_CONCAT(teReferencia ORDER BY inNumero_Linha) FROM tbVendas_LinhasHistorico WHERE teDocumento_Tipo = 'Z1HF'"));
        }
    }
}
