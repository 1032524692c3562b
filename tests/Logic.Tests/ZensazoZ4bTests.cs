using System;
using System.IO;
using System.Linq;
using Logic.Zensazo;
using Xunit;

namespace Logic.Tests
{
    public class ZensazoZ4bTests
    {
        [Fact]
        public void LocalidadesProcuradasPaginadasECriadas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbLocalidades; INSERT INTO tbLocalidades (inCodigo, teDescricao) VALUES (1,'Braga'),(2,'Porto'),(3,'Porto Salvo')");
            var (porto, codigo, pagina2, nenhuma, nova, mensagem, recusada, erro) = AspNet.Executa(() =>
            {
                var logic = new tbLocalidades_Logic();
                var id = logic.NovaLocalidade(new Model.Gestoc.tbLocalidades_Model { teDescricao = "Faro" }, out string msg);
                var semNome = logic.NovaLocalidade(new Model.Gestoc.tbLocalidades_Model(), out string msgErro);
                return (string.Join(",", logic.DevolveRegistos(0, "Porto", null, null).Select(l => l.inCodigo)),
                    logic.DevolveRegistos(3, "", null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos(0, "", 2, 2).Select(l => l.teDescricao)),
                    logic.DevolveRegistos(0, "Lagos", 1, 10).Count, id, msg, semNome, msgErro);
            });
            Assert.Equal("2", porto);
            Assert.Equal("Porto Salvo", codigo);
            Assert.Equal("Porto,Porto Salvo", pagina2);
            Assert.Equal(0, nenhuma);
            Assert.True(nova > 3);
            Assert.Equal("", mensagem);
            Assert.Equal("Faro", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbLocalidades WHERE inCodigo = " + nova));
            Assert.Equal(0, recusada);
            Assert.NotEmpty(erro);
        }

        [Fact]
        public void CodigosPostaisProcuradosPaginadosECriados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCodigos_Postais; INSERT INTO tbCodigos_Postais (inCodigo, teDescricao) VALUES (1,'4700-001 Braga'),(2,'4000-001 Porto'),(3,'4000-002 Porto')");
            var (porto, codigo, pagina2, nenhum, novo, mensagem, recusado, erro) = AspNet.Executa(() =>
            {
                var logic = new tbCodigos_Postais_Logic();
                var id = logic.NovoCodigo_Postal(new Model.Zensazo.tbCodigos_Postais_Model { teDescricao = "8000-001 Faro" }, out string msg);
                var semNome = logic.NovoCodigo_Postal(new Model.Zensazo.tbCodigos_Postais_Model(), out string msgErro);
                return (string.Join(",", logic.DevolveRegistos(0, "4000-002 Porto", null, null).Select(c => c.inCodigo)),
                    logic.DevolveRegistos(1, "", null, null).Single().teDescricao,
                    string.Join(",", logic.DevolveRegistos(0, "", 2, 2).Select(c => c.teDescricao)),
                    logic.DevolveRegistos(0, "9999-999 Nada", 1, 10).Count, id, msg, semNome, msgErro);
            });
            Assert.Equal("3", porto);
            Assert.Equal("4700-001 Braga", codigo);
            Assert.Equal("4700-001 Braga,8000-001 Faro", pagina2);
            Assert.Equal(0, nenhum);
            Assert.Equal("", mensagem);
            Assert.Equal("8000-001 Faro", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbCodigos_Postais WHERE inCodigo = " + novo));
            Assert.Equal(0, recusado);
            Assert.NotEmpty(erro);
        }

        [Fact]
        public void SubZonasPorZonaPaginadasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbSubZonas; INSERT INTO tbSubZonas VALUES (1,'Minho',1),(2,'Douro',1),(3,'Trás-os-Montes',1),(4,'Algarve',3)");
            var (zona1, douro, pagina2, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbSubZonas_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "", null, null, 1).Select(s => s.byCodigo)),
                    logic.DevolveRegistos(0, "our", null, null, 0).Single().byCodigo,
                    string.Join(",", logic.DevolveRegistos(0, "", 2, 2, 1).Select(s => s.teDescricao)),
                    logic.DevolveRegistos(4, "", 1, 10, 1).Count);
            });
            Assert.Equal("1,2,3", zona1);
            Assert.Equal(2, douro);
            Assert.Equal("Trás-os-Montes", pagina2);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void RotasTodasEVazias()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbRotas; INSERT INTO tbRotas VALUES (2,'Rota B'),(1,'Rota A')");
            var rotas = AspNet.Executa(() => string.Join(",", new tbRotas_Logic().DevolveRegistos().Select(r => r.byCodigo + ":" + r.teDescricao)));
            Assert.Equal("1:Rota A,2:Rota B", rotas);
            BaseDados.Executa("gestoc", "DELETE FROM tbRotas");
            Assert.Equal(0, AspNet.Executa(() => new tbRotas_Logic().DevolveRegistos().Count));
        }

        [Fact]
        public void ExpedicoesComPortesPeloPeso()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbExpedicoes; DELETE FROM tbExpedicao_Tabela; " +
                "INSERT INTO tbExpedicoes VALUES (1,'Transportadora',9.99),(2,'Correio',3.50),(3,'Correio Expresso',6.00); " +
                "INSERT INTO tbExpedicao_Tabela (byMeio, nuPeso_Inferior, nuPeso_Superior, moTabela) VALUES (1,0,5,4.00),(1,5,10,7.50),(2,0,100,1.00)");
            var (semPeso, cinco, pesado, correio, pagina2, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbExpedicoes_Logic();
                return (logic.DevolveRegistos(1, null, "", null, null).Single().nmValorPortes,
                    logic.DevolveRegistos(1, 5m, "", null, null).Single().nmValorPortes,
                    logic.DevolveRegistos(1, 20m, "", null, null).Single().nmValorPortes,
                    string.Join(",", logic.DevolveRegistos(0, null, "Correio", null, null).Select(e => e.byCodigo)),
                    string.Join(",", logic.DevolveRegistos(0, null, "", 2, 2).Select(e => e.teDescricao)),
                    logic.DevolveRegistos(0, 3m, "Avião", 1, 10).Count);
            });
            Assert.Equal(9.99m, semPeso);
            Assert.Equal(7.50m, cinco);
            Assert.Equal(0m, pesado);
            Assert.Equal("2,3", correio);
            Assert.Equal("Correio Expresso", pagina2);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void TabelaDeExpedicaoPorMeio()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbExpedicao_Tabela; " +
                "INSERT INTO tbExpedicao_Tabela (byMeio, nuPeso_Inferior, nuPeso_Superior, moTabela) VALUES (1,5,10,7.50),(1,0,5,4.00),(2,0,100,1.00)");
            var (meio1, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbExpedicao_Tabela_Logic();
                return (logic.DevolveRegistos(1).SelectMany(t => new[] { t.nuPeso_Inferior, t.nuPeso_Superior, t.moTabela }).ToList(),
                    logic.DevolveRegistos(9).Count);
            });
            Assert.Equal(new[] { 0m, 5m, 4m, 5m, 10m, 7.5m }, meio1);
            Assert.Equal(0, nenhuma);
        }

        [Fact]
        public void MotivosFiltradosEVazios()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMotivos; INSERT INTO tbMotivos VALUES (1,'Avaria'),(2,'Devolução'),(3,'Avaria grave')");
            var (avarias, codigo, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbMotivos_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Avaria").Select(m => m.inCodigo)),
                    logic.DevolveRegistos(2, "").Single().teDescricao,
                    logic.DevolveRegistos(0, "Roubo").Count);
            });
            Assert.Equal("1,3", avarias);
            Assert.Equal("Devolução", codigo);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void MotivosAnulacaoFiltradosEVazios()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMotivos_Anulacao; INSERT INTO tbMotivos_Anulacao VALUES (1,'Erro de preço'),(2,'Cliente desistiu'),(3,'Erro de cliente')");
            var (erros, codigo, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbMotivos_Anulacao_Logic();
                return (string.Join(",", logic.DevolveRegistos(0, "Erro").Select(m => m.inCodigo)),
                    logic.DevolveRegistos(2, "").Single().teDescricao,
                    logic.DevolveRegistos(2, "Erro").Count);
            });
            Assert.Equal("1,3", erros);
            Assert.Equal("Cliente desistiu", codigo);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void MotivosIsencaoIvaPorCodigoEVazios()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbMotivos_Isencao_IVA; INSERT INTO tbMotivos_Isencao_IVA VALUES " +
                "(1,'M07','Isento Artigo 9.º do CIVA'),(2,'M16','Isento Artigo 14.º do RITI'),(3,'M40','IVA - autoliquidação')");
            var (m16, porId, todos, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbMotivos_Isencao_IVA_Logic();
                return (logic.DevolveRegistos(0, "M16").Single().teDescricao,
                    logic.DevolveRegistos(3, "").Single().teCodigo,
                    logic.DevolveRegistos(0, "").Count,
                    logic.DevolveRegistos(0, "M99").Count);
            });
            Assert.Equal("Isento Artigo 14.º do RITI", m16);
            Assert.Equal("M40", porId);
            Assert.Equal(3, todos);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void DocumentacaoPorChaveOuCodigo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDocumentacao; INSERT INTO tbDocumentacao VALUES (1,'Vendas','Ajuda vendas'),(2,'Compras','Ajuda compras'),(3,'Vendas','Mais vendas')");
            var (vendas, porCodigo, todos, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbDocumentacao_Logic();
                return (string.Join(",", logic.DevolveRegistos(2, "Vendas", true).Select(d => d.inCodigo)),
                    logic.DevolveRegistos(2, "Vendas", false).Single().teDescricao,
                    logic.DevolveRegistos(0, "", false).Count,
                    logic.DevolveRegistos(0, "Stocks", true).Count);
            });
            Assert.Equal("1,3", vendas);
            Assert.Equal("Ajuda compras", porCodigo);
            Assert.Equal(3, todos);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void SerieDeDocumentoLidaENumeradorAlterado()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbDocumentos_Serie; INSERT INTO tbDocumentos_Serie (inCodigo, teTipo_Entidade, teDocumento_Tipo, byFilial, teSerie, teCodigo_Unico_Validacao, inNumerador) VALUES " +
                "(1,'Clientes','FT',1,'FT2026A','ATCUD-A',41),(2,'Fornecedores','FT',1,'VFT2026','ATCUD-F',7)");
            var (serie, outraFilial, alterado, mensagem, inexistente, erro) = AspNet.Executa(() =>
            {
                var logic = new tbDocumentos_Serie_Logic();
                var modelo = logic.DevolveRegistos("FT", "Clientes", 1);
                modelo.inNumerador = modelo.inNumerador + 1;
                var ok = logic.AlteraRegisto(modelo, out string msg);
                var falha = logic.AlteraRegisto(new Model.Zensazo.tbDocumentos_Serie_Model { inCodigo = 99, teSerie = "X" }, out string msgErro);
                return (modelo.teSerie + "/" + modelo.teCodigo_Unico_Validacao, logic.DevolveRegistos("FT", "Clientes", 2) == null, ok, msg, falha, msgErro);
            });
            Assert.Equal("FT2026A/ATCUD-A", serie);
            Assert.True(outraFilial);
            Assert.True(alterado);
            Assert.Equal("", mensagem);
            Assert.Equal(42, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbDocumentos_Serie WHERE inCodigo = 1")));
            Assert.Equal(7, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT inNumerador FROM tbDocumentos_Serie WHERE inCodigo = 2")));
            Assert.False(inexistente);
            Assert.Equal("Série de documento inexistente.", erro);
        }

        [Fact]
        public void AssinaturasGravadasEmBmpComFundoBranco()
        {
            var pasta = Path.Combine(Path.GetTempPath(), "i4b_assinaturas") + Path.DirectorySeparatorChar;
            if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            Directory.CreateDirectory(pasta);
            BaseDados.Executa("gestoc", "DELETE FROM tbTemp_Assinaturas_Documentos; " +
                "INSERT INTO tbGlobais VALUES ('Clientes;Edicao;Caminho_Imagem','" + pasta + "') ON DUPLICATE KEY UPDATE teValor = VALUES(teValor)");
            var (gravado, mensagem, recusado, erro) = AspNet.Executa(() =>
            {
                // 2x1 PNG: a transparent pixel and a black one.
                var png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAYAAAD0In+KAAAADElEQVR4nGNggID/AAEIAQBNGY85AAAAAElFTkSuQmCC");
                var logic = new tbTemp_Assinaturas_Documentos_Logic();
                var ok = logic.CriaRegistoTemporario(12, "FT", png, png, true, out string msg);
                var falha = logic.CriaRegistoTemporario(13, "F/T", png, png, true, out string msgErro);
                return (ok, msg, falha, msgErro);
            });
            Assert.True(gravado);
            Assert.Equal("", mensagem);
            Assert.False(recusado);
            Assert.Equal("Tipo de documento inválido!", erro);
            Assert.Equal(new[] { "FT_12.bmp", "Responsavel_FT_12.bmp" }, Directory.GetFiles(pasta).Select(Path.GetFileName).OrderBy(f => f));
            var bmp = File.ReadAllBytes(pasta + "FT_12.bmp");
            int inicio = BitConverter.ToInt32(bmp, 10), bytesPixel = BitConverter.ToInt16(bmp, 28) / 8;
            Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(bmp, 0, 2));
            Assert.Equal(new byte[] { 255, 255, 255, 0, 0, 0 }, bmp.Skip(inicio).Take(3).Concat(bmp.Skip(inicio + bytesPixel).Take(3)).ToArray());
            Assert.Equal(pasta + "Responsavel_FT_12.bmp", BaseDados.Escalar("gestoc",
                "SELECT teAssinaturaResponsavel FROM tbTemp_Assinaturas_Documentos WHERE teDocumentoTipo = 'FT' AND inDocumentoNumero = 12 AND loAutorizoTratamentoDados = 1"));
            Assert.Equal(1L, Convert.ToInt64(BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbTemp_Assinaturas_Documentos")));
        }

        [Fact]
        public void CanaisDeVendaFiltradosEVazios()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbCanal_Venda; INSERT INTO tbCanal_Venda VALUES (1,'Loja'),(2,'Loja online'),(3,'Telefone')");
            var (lojas, porId, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbCanal_Venda_Logic();
                return (string.Join(",", logic.DevolveRegistos("Loja", 0).Select(c => c.inCodigo)),
                    logic.DevolveRegistos("", 3).Single().teDesignacao,
                    logic.DevolveRegistos("Loja", 3).Count);
            });
            Assert.Equal("1,2", lojas);
            Assert.Equal("Telefone", porId);
            Assert.Equal(0, nenhum);
        }
    }
}
