using System;
using System.Collections.Generic;
using System.Linq;
using Logic.RececaoAtiva;
using Model.RececaoAtiva;
using Xunit;

namespace Logic.Tests
{
    public class RececaoAtivaTests
    {
        [Fact]
        public void ItensDeCheckUpCriadosAlteradosEApagadosComAsLinhas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_CheckUpItem WHERE IdGrupo = 9601; DELETE FROM tbWeb_CheckUpGrupos WHERE Designacao = 'RA Travões';" +
                "DELETE FROM tbWeb_DocumentoCheckUpLin WHERE DocTipo = 'RAI';" +
                "INSERT INTO tbWeb_CheckUpGrupos (Designacao, Ativo) VALUES ('RA Travões', 1)");
            var (grupo, novo, lista, alterado, recusa, apagado, linhas) = AspNet.Executa(() =>
            {
                int idGrupo = new tbWeb_CheckUpGrupos_Logic().DevolveRegistos(0).Single(g => g.Designacao == "RA Travões").Id;
                var logic = new tbWeb_CheckUpItem_Logic();
                int id = logic.AdicionaRegisto(new tbWeb_CheckUpItem_Model { IdGrupo = 9601, Designacao = "Pastilhas", Ativo = true }, out string m1);
                new tbWeb_DocumentoCheckUpLin_Logic().AdicionaRegisto(new tbWeb_DocumentoCheckUpLin_Model
                { DocNumero = 1, DocTipo = "RAI", IdCheckUpItem = id, Valor1 = 2, Valor2 = "gastas", DataCriacao = DateTime.Now, DataAlteracao = DateTime.Now }, out _);
                var item = logic.DevolveRegistos(id, 0).Single();
                item.Designacao = "Discos";
                bool alt = logic.AlteraRegisto(item, out string m2);
                bool rec = logic.AlteraRegisto(new tbWeb_CheckUpItem_Model { Id = -1, Designacao = "x" }, out string m3);
                string nomes = string.Join(";", logic.DevolveRegistos(0, 9601).Select(i => i.Designacao));
                bool apa = logic.ApagaRegisto(id, out string m4);
                return (new tbWeb_CheckUpGrupos_Logic().DevolveRegistos(idGrupo).Single().Designacao, id > 0,
                    nomes,
                    alt, rec + ":" + m3, apa, new tbWeb_DocumentoCheckUpLin_Logic().DevolveRegistos(1, "RAI", 0).Count);
            });
            Assert.Equal("RA Travões", grupo);
            Assert.True(novo);
            Assert.Equal("Discos", lista);
            Assert.True(alterado);
            Assert.Equal("False:Item não encontrado", recusa);
            Assert.True(apagado);
            Assert.Equal(0, linhas);
            Assert.Equal(0L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_CheckUpItem WHERE IdGrupo = 9601")));
        }

        [Fact]
        public void DocumentoCheckUpGravadoEDevolvidoComOficinaEViatura()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DocumentoCheckUpcab WHERE DocTipo = 'RAC'; DELETE FROM tbWeb_DocumentoCheckUpLin WHERE DocTipo = 'RAC';" +
                "DELETE FROM tbWeb_CheckUpItem WHERE IdGrupo = 9602; DELETE FROM tbViaturas WHERE teMatricula = 'RA-00-01';" +
                "INSERT INTO tbEmpresas (byCodigo, teDesignacao_Primeira, teTelefone) SELECT 1, 'Oficina RA', '210000000' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM tbEmpresas WHERE byCodigo = 1);" +
                "INSERT INTO tbViaturas (teMatricula, teMarca, teModelo, teNome, teContacto, teMail) VALUES ('RA-00-01', 'Seat', 'Ibiza', 'Rui Alves', '910000000', 'rui@localhost');" +
                "INSERT INTO tbWeb_CheckUpItem (IdGrupo, Designacao) VALUES (9602, 'Óleo'), (9602, 'Pneus')");
            var (gravou, regravou, cab, extra, linhas, valores) = AspNet.Executa(() =>
            {
                var itens = new tbWeb_CheckUpItem_Logic().DevolveRegistos(0, 9602).Select(i => i.Id).ToList();
                var logic = new DocumentoCheckUp_Logic();
                bool g1 = logic.GravaDocumento(77, "RAC", "RA-00-01", "livre", "avisos", itens[0] + ":1:baixo|" + itens[1] + ":0:|", "ana");
                bool g2 = logic.GravaDocumento(77, "RAC", "XX-99-99", "livre 2", "avisos 2", itens[0] + ":2:trocado|", "rui");
                var d = logic.DevolveDocumentoCheckUp(77, "RAC");
                return (g1, g2, d.Cab.Matricula + ";" + d.Cab.TextoLivre + ";" + d.Cab.UtilizadorCriacao + ";" + d.Cab.UtilizadorAlteracao,
                    d.Extra.MarcaModelo + ";" + d.Extra.NomeCliente + ";" + d.Extra.EmailCliente + ";" + (d.Extra.NomeOficina.Length > 0),
                    string.Join("|", d.Linhas.Select(l => l.Valor1 + ":" + l.Valor2)),
                    new tbWeb_CheckUpItem_Logic().GetValores(77, "RAC", 9602) == itens[0] + "=2%3Atrocado&" + itens[1] + "=0%3A");
            });
            Assert.True(gravou);
            Assert.True(regravou);
            Assert.Equal("RA-00-01;livre 2;ana;rui", cab);
            Assert.Equal("Seat/Ibiza;Rui Alves;rui@localhost;True", extra);
            Assert.Equal("2:trocado|0:", linhas);
            Assert.True(valores);
            Assert.Equal(2L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_DocumentoCheckUpLin WHERE DocTipo = 'RAC' AND DocNumero = 77")));
        }

        [Fact]
        public void GruposDeServicosAtivosComOsServicos()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_ServicoItem WHERE Referencia LIKE 'RA-%' OR Referencia LIKE 'AWNTX%';" +
                "DELETE FROM tbWeb_ServicoGrupo WHERE Designacao IN ('RA Revisão', 'RA Inativo', 'BOSCH');" +
                "INSERT INTO tbWeb_ServicoGrupo (Designacao, Ativo) VALUES ('RA Revisão', 1), ('RA Inativo', 0), ('BOSCH', 1);" +
                "INSERT INTO tbWeb_ServicoItem (IdGrupo, Referencia, Designacao) SELECT Id, 'RA-OLEO', 'Mudar óleo' FROM tbWeb_ServicoGrupo WHERE Designacao = 'RA Revisão';" +
                "INSERT INTO tbWeb_ServicoItem (IdGrupo, Referencia, Designacao) SELECT Id, 'RA-FILTRO', 'Filtro' FROM tbWeb_ServicoGrupo WHERE Designacao = 'RA Revisão';" +
                "INSERT INTO tbWeb_ServicoItem (IdGrupo, Referencia, Designacao) SELECT Id, 'AWNTXDG050', 'Diagnóstico' FROM tbWeb_ServicoGrupo WHERE Designacao = 'BOSCH';" +
                "INSERT INTO tbWeb_ServicoItem (IdGrupo, Referencia, Designacao) SELECT Id, 'RA-OUTRO', 'Outro' FROM tbWeb_ServicoGrupo WHERE Designacao = 'BOSCH'");
            var (grupos, revisao, bosch, semServicos) = AspNet.Executa(() =>
            {
                var logic = new ServicoGrupos_Logic();
                var lista = logic.DevolveGruposServicosEfectuar(true).Where(g => g.Grupo.Designacao.StartsWith("RA ") || g.Grupo.Designacao == "BOSCH").ToList();
                return (string.Join(";", lista.Select(g => g.Grupo.Designacao)),
                    string.Join(";", lista.Single(g => g.Grupo.Designacao == "RA Revisão").Servicos.Select(s => s.Referencia)),
                    string.Join(";", lista.Single(g => g.Grupo.Designacao == "BOSCH").Servicos.Select(s => s.Referencia)),
                    logic.DevolveGruposServicosEfectuar(false).All(g => g.Servicos == null));
            });
            Assert.Equal("RA Revisão;BOSCH", grupos);
            Assert.Equal("RA-OLEO;RA-FILTRO", revisao);
            Assert.Equal("AWNTXDG050", bosch);
            Assert.True(semServicos);
        }

        [Fact]
        public void ServicosDoDocumentoAcertamAQuantidadeDaLinhaDeVenda()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_ServicoItemOR WHERE DocTipo = 'RAV'; DELETE FROM tbWeb_ServicoItem WHERE Referencia = 'RA-SRV1';" +
                "DELETE FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'RAV'; DELETE FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = 'RAV';" +
                "INSERT IGNORE INTO tbCCCliDocumentos (teCodigo, teDescricao, byTipo) VALUES ('RAV', 'Reparação RA', 0);" +
                "INSERT INTO tbWeb_ServicoItem (IdGrupo, Referencia, Designacao) VALUES (0, 'RA-SRV1', 'Alinhamento');" +
                "INSERT INTO tbVendas_Cabecalhos (teDocumento_Tipo, inDocumento_Numero, inEntidade, teProcesso, dhData_Emissao) VALUES ('RAV', 9601, 9601, 'P1', NOW());" +
                "INSERT INTO tbVendas_Linhas (teDocumento_Tipo, inDocumento_Numero, inEntidade, inArtigo, teReferencia, teDescricao, nuQuantidade) VALUES ('RAV', 9601, 9601, -2, 'RA-SRV1', 'RA-SRV1', 0)");
            var (ids, depoisDeDois, apagou, servicos, recusa) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_ServicoItemOR_Logic();
                int a = logic.AdicionaRegisto(new tbWeb_ServicoItemOR_Model { DocTipo = "RAV", DocNum = 9601, Referencia = "RA-SRV1" }, out _);
                int b = logic.AdicionaRegisto(new tbWeb_ServicoItemOR_Model { DocTipo = "RAV", DocNum = 9601, Referencia = "RA-SRV1" }, out _);
                string quantidade = QuantidadeDaLinha();
                bool apa = logic.ApagaServicoOR(a, "RAV", 9601, "RA-SRV1", out _);
                bool rec = logic.AtualizaRegisto(new tbWeb_ServicoItemOR_Model { Id = -1, DocTipo = "RAV", DocNum = 9601, Referencia = "RA-SRV1" }, out string m);
                return ((a > 0 && b > a), quantidade, apa, string.Join(";", logic.GetServicosOR("RAV", 9601).Select(x => x.Id == b)), rec + ":" + m);
            });
            Assert.True(ids);
            Assert.Equal("2", depoisDeDois);
            Assert.True(apagou);
            Assert.Equal("True", servicos);
            Assert.Equal("False:Serviço não encontrado", recusa);
            Assert.Equal(1.0, Convert.ToDouble(BaseDados.Escalar("gestoc", "SELECT nuQuantidade FROM tbVendas_Linhas WHERE teDocumento_Tipo = 'RAV' AND inDocumento_Numero = 9601")));
        }

        private static string QuantidadeDaLinha()
        {
            return new Logic.Zensazo.tbVendas_Linhas_Logic().DevolveRegistos(0, 9601, "RAV", "RA-SRV1", "", 0, "").Single().nuQuantidade.ToString("0");
        }
    }
}
