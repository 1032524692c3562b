using System;
using System.IO;
using System.Linq;
using Logic.Zensazo;
using Model.Gestoc;
using Model.RececaoAtiva;
using Model.Zensazo;
using Xunit;

namespace Logic.Tests
{
    /// <summary>
    /// src/Zensazo group Z10: the web portal tables (accesses, appointments, campaigns, promotions,
    /// messages, document formats/types, branch documents, users).
    /// </summary>
    public class ZensazoZ10Tests
    {
        [Fact]
        public void AcessosInseridosListadosEApagados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Acessos WHERE byOperador BETWEEN 1000 AND 1099; INSERT INTO tbWeb_Acessos VALUES (1,1001),(2,1001),(1,1002)");
            var (doOperador, daAplicacao, repetido, mensagem, apagado, inexistente, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Acessos_Logic();
                var novo = logic.InsereRegisto(3, 1001, out string m1);
                var repetir = logic.InsereRegisto(3, 1001, out string m2);
                var apagar = logic.ApagaRegisto(2, 1001, out string m3);
                return (string.Join(",", logic.DevolveRegistos(1001, 0).Select(a => a.inAplicacao)),
                    string.Join(",", logic.DevolveRegistos(0, 1).Where(a => a.byOperador >= 1000 && a.byOperador < 1100).Select(a => a.byOperador)),
                    novo && !repetir, m2, apagar, logic.ApagaRegisto(2, 1001, out string m4), logic.DevolveRegistos(1099, 0).Count);
            });
            Assert.Equal("1,3", doOperador);
            Assert.Equal("1001,1002", daAplicacao);
            Assert.True(repetido);
            Assert.Contains("Duplicate", mensagem);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void AgendamentosFiltradosPaginadosEAlterados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Agendamento WHERE IdCliente BETWEEN 1000 AND 1099");
            var (ids, paginas, pagina2, porMatricula, alterado, apagado, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Agendamento_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_Agendamento_Model { IdCliente = 1001, Matricula = "AA-00-01", Estado = 1, Data = new DateTime(2026, 3, 1, 9, 0, 0) }, out string m1);
                var b = logic.AdicionaRegisto(new tbWeb_Agendamento_Model { IdCliente = 1001, Matricula = "AA-00-02", Estado = 1, Data = new DateTime(2026, 3, 2, 9, 0, 0) }, out string m2);
                var c = logic.AdicionaRegisto(new tbWeb_Agendamento_Model { IdCliente = 1001, Matricula = "AA-00-01", Estado = 2, Data = new DateTime(2026, 3, 3, 9, 0, 0) }, out string m3);
                logic.DevolveRegistos(0, 1001, "", 0, 2, 2, out int total);
                var segunda = logic.DevolveRegistos(0, 1001, "", 0, 2, 2, out total).Single().Id == c;
                var ok = logic.AtualizaRegisto(new tbWeb_Agendamento_Model { Id = a, IdCliente = 1001, Matricula = "AA-00-01", Estado = 2, Data = new DateTime(2026, 3, 1, 10, 0, 0), Observacoes = "Revisão" }, out string m4);
                return (a > 0 && b > a && c > b, total, segunda,
                    logic.DevolveRegistos(0, 1001, "AA-00-01", 2, null, null, out int t2).Count,
                    ok, logic.ApagaRegisto(b, out string m5), logic.ApagaRegisto(b, out string m6));
            });
            Assert.True(ids);
            Assert.Equal(2, paginas);
            Assert.True(pagina2);
            Assert.Equal(2, porMatricula);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal("Revisão", BaseDados.Escalar("gestoc", "SELECT Observacoes FROM tbWeb_Agendamento WHERE IdCliente = 1001 AND Data = '2026-03-01 10:00:00'"));
        }

        [Fact]
        public void CampanhasPorMarcaEDatas()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Campanhas_Linhas; DELETE FROM tbWeb_Campanhas");
            var (naData, noPeriodo, paginas, alterado, inexistente, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Campanhas_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_Campanhas_Model { teDescricao = "Z10 Travões", inMarca = 7, dhDataInicio = new DateTime(2026, 1, 1), dhDataFim = new DateTime(2026, 1, 31) }, out string m1);
                var b = logic.AdicionaRegisto(new tbWeb_Campanhas_Model { teDescricao = "Z10 Filtros", inMarca = 7, dhDataInicio = new DateTime(2026, 1, 15), dhDataFim = new DateTime(2026, 3, 15) }, out string m2);
                logic.AdicionaRegisto(new tbWeb_Campanhas_Model { teDescricao = "Z10 Pneus", inMarca = 8, dhDataInicio = new DateTime(2026, 1, 10), dhDataFim = new DateTime(2026, 1, 20) }, out string m3);
                var m = DateTime.MinValue;
                var data = string.Join(",", logic.DevolveRegistos(0, 7, m, m, new DateTime(2026, 1, 20), null, null, out int t1).Select(c => c.teDescricao));
                var periodo = string.Join(",", logic.DevolveRegistos(0, 0, new DateTime(2026, 1, 1), new DateTime(2026, 1, 31), m, null, null, out int t2).Select(c => c.teDescricao));
                logic.DevolveRegistos(0, 0, m, m, m, 1, 2, out int total);
                var ok = logic.AtualizaRegisto(new tbWeb_Campanhas_Model { inCodigo = b, teDescricao = "Z10 Filtros de óleo", inMarca = 7, dhDataInicio = new DateTime(2026, 2, 1), dhDataFim = new DateTime(2026, 3, 15) }, out string m4);
                return (data, periodo, total, ok, logic.AtualizaRegisto(new tbWeb_Campanhas_Model { inCodigo = -1, teDescricao = "x" }, out string m5),
                    logic.DevolveRegistos(0, 9, m, m, m, 1, 10, out int t3).Count);
            });
            Assert.Equal("Z10 Travões,Z10 Filtros", naData);
            Assert.Equal("Z10 Travões,Z10 Pneus", noPeriodo);
            Assert.Equal(2, paginas);
            Assert.True(alterado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhuma);
            Assert.Equal("Z10 Filtros de óleo", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbWeb_Campanhas WHERE dhDataInicio = '2026-02-01'"));
        }

        [Fact]
        public void LinhasDaCampanha()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Campanhas_Linhas; DELETE FROM tbWeb_Campanhas; INSERT INTO tbWeb_Campanhas VALUES (9001,'Z10 A',7,'2026-01-01','2026-01-31'),(9002,'Z10 B',7,'2026-01-01','2026-01-31')");
            var (artigos, paginas, semCampanha, mensagem, apagado, inexistente, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Campanhas_Linhas_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_Campanhas_Linhas_Model { inCampanha = 9001, inArtigo = 11, nuDesconto = 10m }, out string m1);
                logic.AdicionaRegisto(new tbWeb_Campanhas_Linhas_Model { inCampanha = 9001, inArtigo = 12, nuDesconto = 15.5m }, out string m2);
                logic.AdicionaRegisto(new tbWeb_Campanhas_Linhas_Model { inCampanha = 9002, inArtigo = 13, nuDesconto = 5m }, out string m3);
                var falhada = logic.AdicionaRegisto(new tbWeb_Campanhas_Linhas_Model { inCampanha = 9999, inArtigo = 14, nuDesconto = 5m }, out string m4);
                var lista = string.Join(",", logic.DevolveRegistos(0, 9001, null, null, out int t1).Select(l => l.inArtigo + ":" + l.nuDesconto.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                logic.DevolveRegistos(0, 0, 1, 2, out int total);
                return (lista, total, falhada, m4, logic.ApagaRegisto(a, out string m5), logic.ApagaRegisto(a, out string m6), logic.DevolveRegistos(0, 9003, 1, 10, out int t2).Count);
            });
            Assert.Equal("11:10.00,12:15.50", artigos);
            Assert.Equal(2, paginas);
            Assert.Equal(0, semCampanha);
            Assert.Contains("foreign key", mensagem);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhuma);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_Campanhas_Linhas"));
        }

        [Fact]
        public void FormatosDeDocumentoValidadosEGravados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_FormatoDocumento");
            var (id, porFormato, semPonto, semObservacao, alterado, apagado, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_FormatoDocumento_Logic();
                var pdf = logic.AdicionaRegisto(new tbWeb_FormatoDocumento_Model { teDesignacao = "Z10 PDF", teFormato = ".pdf", teObservacao = "Documentos" }, out string m1);
                var jpg = logic.AdicionaRegisto(new tbWeb_FormatoDocumento_Model { teDesignacao = "Z10 Imagem", teFormato = ".jpg", teObservacao = "Fotos" }, out string m2);
                logic.AdicionaRegisto(new tbWeb_FormatoDocumento_Model { teDesignacao = "Z10 Sem ponto", teFormato = "png", teObservacao = "x" }, out string m3);
                logic.AdicionaRegisto(new tbWeb_FormatoDocumento_Model { teDesignacao = "Z10 Sem obs", teFormato = ".png" }, out string m4);
                var ok = logic.AtualizaRegisto(new tbWeb_FormatoDocumento_Model { inId = jpg, teDesignacao = "Z10 Imagem JPEG", teFormato = ".jpg", teObservacao = "Fotos" }, out string m5);
                return (pdf > 0 && jpg > pdf && logic.DevolveRegistos(pdf, "", "").Single().teFormato == ".pdf",
                    string.Join(",", logic.DevolveRegistos(0, "Z10", ".jpg").Select(f => f.teDesignacao)), m3, m4, ok,
                    logic.ApagaRegisto(pdf, out string m6), logic.ApagaRegisto(pdf, out string m7));
            });
            Assert.True(id);
            Assert.Equal("Z10 Imagem JPEG", porFormato);
            Assert.Equal("O formato deve começar com o caracter '.'", semPonto);
            Assert.Equal("Observação Incorreta", semObservacao);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_FormatoDocumento"));
        }

        [Fact]
        public void TiposDeDocumentoValidadosEGravados()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_TipoDocumento");
            var (porNome, semDesignacao, mensagem, alterado, apagado, inexistente, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_TipoDocumento_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_TipoDocumento_Model { teDesignacao = "Z10 Manual", teObservacao = "Manuais" }, out string m1);
                logic.AdicionaRegisto(new tbWeb_TipoDocumento_Model { teDesignacao = "Z10 Catálogo", teObservacao = "Catálogos" }, out string m2);
                var falhado = logic.AdicionaRegisto(new tbWeb_TipoDocumento_Model { teObservacao = "x" }, out string m3);
                var ok = logic.AtualizaRegisto(new tbWeb_TipoDocumento_Model { inId = a, teDesignacao = "Z10 Manual técnico", teObservacao = "Manuais" }, out string m4);
                return (string.Join(",", logic.DevolveRegistos(0, "Manual").Select(t => t.teDesignacao)), falhado, m3, ok,
                    logic.ApagaRegisto(a, out string m5), logic.ApagaRegisto(a, out string m6), logic.DevolveRegistos(0, "Z10 Nada").Count);
            });
            Assert.Equal("Z10 Manual técnico", porNome);
            Assert.Equal(0, semDesignacao);
            Assert.Equal("Designação Incorreta", mensagem);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhum);
            Assert.Equal("Z10 Catálogo", BaseDados.Escalar("gestoc", "SELECT teDesignacao FROM tbWeb_TipoDocumento"));
        }

        [Fact]
        public void DocumentosComFormatoETipo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Documento; DELETE FROM tbWeb_FormatoDocumento; DELETE FROM tbWeb_TipoDocumento;" +
                "INSERT INTO tbWeb_FormatoDocumento VALUES (9001,'Z10 PDF','.pdf','x'); INSERT INTO tbWeb_TipoDocumento VALUES (9001,'Z10 Manual','x')");
            var (id, lido, formatoInvalido, tipoInvalido, semFicheiro, alterado, apagado) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Documento_Logic();
                var novo = logic.AdicionaRegisto(new tbWeb_Documento_Model { inFormatoDocumneto = 9001, inTipoDocumento = 9001, teDesignacao = "Z10 Manual do portal", teObservacao = "v1", teCaminho = "/docs/manual.pdf" }, out string m1);
                logic.AdicionaRegisto(new tbWeb_Documento_Model { inFormatoDocumneto = 9002, inTipoDocumento = 9001, teDesignacao = "x", teObservacao = "x", teCaminho = "x" }, out string m2);
                logic.AdicionaRegisto(new tbWeb_Documento_Model { inFormatoDocumneto = 9001, inTipoDocumento = 9002, teDesignacao = "x", teObservacao = "x", teCaminho = "x" }, out string m3);
                logic.AdicionaRegisto(new tbWeb_Documento_Model { inFormatoDocumneto = 9001, inTipoDocumento = 9001, teDesignacao = "x", teObservacao = "x" }, out string m4);
                var doc = logic.DevolveRegistos(0, "portal").Single();
                doc.teObservacao = "v2";
                var ok = logic.AtualizaRegisto(doc, out string m5);
                return (novo, doc.inFormatoDocumneto + ":" + doc.teCaminho, m2, m3, m4, ok, logic.ApagaRegisto(novo + 1, out string m6));
            });
            Assert.True(id > 0);
            Assert.Equal("9001:/docs/manual.pdf", lido);
            Assert.Equal("Formato inválido", formatoInvalido);
            Assert.Equal("Tipo documento inválido", tipoInvalido);
            Assert.Equal("Escolha um Ficheiro", semFicheiro);
            Assert.True(alterado);
            Assert.False(apagado);
            Assert.Equal("v2", BaseDados.Escalar("gestoc", "SELECT teObservacao FROM tbWeb_Documento"));
        }

        [Fact]
        public void DocumentosDasFiliais()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_DocumentosFiliais; INSERT INTO tbWeb_DocumentosFiliais VALUES (1,1,'FT'),(1,2,'GT')");
            var (daFilial, repetido, mensagem, apagado, inexistente, nenhum) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_DocumentosFiliais_Logic();
                var novo = logic.AdicionaRegisto(new tbWeb_DocumentosFiliais_Model { inFilial = 1, inArmazem = 1, teDocumento_Tipo = "OR" }, out string m1);
                var repetir = logic.AdicionaRegisto(new tbWeb_DocumentosFiliais_Model { inFilial = 1, inArmazem = 1, teDocumento_Tipo = "OR" }, out string m2);
                var lista = string.Join(",", logic.DevolveRegistos(1, 1, "").Select(d => d.teDocumento_Tipo));
                return (lista, novo && !repetir, m2, logic.ApagaRegisto(1, 2, "GT", out string m3), logic.ApagaRegisto(1, 2, "GT", out string m4), logic.DevolveRegistos(2, 0, "").Count);
            });
            Assert.Equal("FT,OR", daFilial);
            Assert.True(repetido);
            Assert.Contains("Duplicate", mensagem);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhum);
        }

        [Fact]
        public void MensagensEntreOperadores()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Mensagens");
            var (enviadas, naoLidas, pagina2, total, lida, apagado, inexistente) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Mensagens_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_Mensagens_Model { byOperador_Envio = 1, byOperador_Destino = 2, teMensagem = "Z10 um", dhData = new DateTime(2026, 1, 1) }, out string m1);
                var b = logic.AdicionaRegisto(new tbWeb_Mensagens_Model { byOperador_Envio = 1, byOperador_Destino = 2, teMensagem = "Z10 dois", dhData = new DateTime(2026, 1, 2) }, out string m2);
                logic.AdicionaRegisto(new tbWeb_Mensagens_Model { byOperador_Envio = 3, byOperador_Destino = 2, teMensagem = "Z10 três", dhData = new DateTime(2026, 1, 3) }, out string m3);
                var mensagem = logic.DevolveRegistos(a, 0, 0, null).Single();
                mensagem.loLida = true;
                var ok = logic.AtualizaRegisto(mensagem, out string m4);
                var segunda = string.Join(",", logic.DevolveRegistosFuncionario(0, 2, 2, 2, null, out int totalRegistos).Select(m => m.teMensagem));
                return (string.Join(",", logic.DevolveRegistos(0, 1, 2, null).Select(m => m.teMensagem)),
                    logic.DevolveRegistosFuncionario(0, 2, 1, 10, false, out int t2).Count, segunda, totalRegistos, ok,
                    logic.ApagaRegisto(b, out string m5), logic.ApagaRegisto(b, out string m6));
            });
            Assert.Equal("Z10 dois,Z10 um", enviadas);
            Assert.Equal(2, naoLidas);
            Assert.Equal("Z10 um", pagina2);
            Assert.Equal(3, total);
            Assert.True(lida);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(1, Convert.ToInt32(BaseDados.Escalar("gestoc", "SELECT loLida FROM tbWeb_Mensagens WHERE teMensagem = 'Z10 um'")));
        }

        [Fact]
        public void MensagensDaOficina()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Mensagens_Oficina");
            var (doDocumento, paginas, naoLidas, alterado, apagado, inexistente, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Mensagens_Oficina_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_Mensagens_Oficina_Model { inCliente = 1001, teDocumento_Tipo = "OR", inDocumento_Numero = 15, teMensagem = "Z10 viatura pronta", dhData = new DateTime(2026, 1, 1) }, out string m1);
                var b = logic.AdicionaRegisto(new tbWeb_Mensagens_Oficina_Model { inCliente = 1001, teDocumento_Tipo = "OR", inDocumento_Numero = 16, teMensagem = "Z10 orçamento", dhData = new DateTime(2026, 1, 2) }, out string m2);
                logic.AdicionaRegisto(new tbWeb_Mensagens_Oficina_Model { inCliente = 1002, teDocumento_Tipo = "OR", inDocumento_Numero = 15, teMensagem = "Z10 outra", dhData = new DateTime(2026, 1, 3) }, out string m3);
                var mensagem = logic.DevolveRegistos(0, 1001, 15, "OR", null, null, null, out int t1).Single();
                mensagem.loLida = true;
                var ok = logic.AtualizaRegisto(mensagem, out string m4);
                logic.DevolveRegistos(0, 0, 0, "", null, 1, 2, out int total);
                return (mensagem.teMensagem, total, logic.DevolveRegistos(0, 1001, 0, "", false, null, null, out int t2).Single().inCodigo == b, ok,
                    logic.ApagaRegisto(b, out string m5), logic.ApagaRegisto(b, out string m6), logic.DevolveRegistos(0, 1099, 0, "", null, 1, 10, out int t3).Count);
            });
            Assert.Equal("Z10 viatura pronta", doDocumento);
            Assert.Equal(2, paginas);
            Assert.True(naoLidas);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhuma);
            Assert.Equal(2L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_Mensagens_Oficina"));
        }

        [Fact]
        public void PromocoesNoPeriodo()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Promocoes_Conteudo; DELETE FROM tbWeb_Promocoes");
            var (noPeriodo, paginas, alterado, comConteudo, apagado, inexistente, nenhuma) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Promocoes_Logic();
                var a = logic.AdicionaRegisto(new tbWeb_Promocoes_Model { teDescricao = "Z10 Inverno", dhDataInicio = new DateTime(2026, 1, 1), dhDataFim = new DateTime(2026, 2, 28) }, out string m1);
                var b = logic.AdicionaRegisto(new tbWeb_Promocoes_Model { teDescricao = "Z10 Verão", dhDataInicio = new DateTime(2026, 6, 1), dhDataFim = new DateTime(2026, 8, 31) }, out string m2);
                var c = logic.AdicionaRegisto(new tbWeb_Promocoes_Model { teDescricao = "Z10 Páscoa", dhDataInicio = new DateTime(2026, 3, 20), dhDataFim = new DateTime(2026, 4, 10) }, out string m3);
                new tbWeb_Promocoes_Conteudo_Logic().AdicionaRegisto(new tbWeb_Promocoes_Conteudo_Model { inPromocao = c, teCaminho = "/tmp/x.jpg" }, out string m4);
                var periodo = string.Join(",", logic.DevolveRegistos(0, new DateTime(2026, 2, 1), new DateTime(2026, 3, 31), null, null, out int t1).Select(p => p.teDescricao));
                logic.DevolveRegistos(0, DateTime.MinValue, DateTime.MinValue, 1, 2, out int total);
                var ok = logic.AtualizaRegisto(new tbWeb_Promocoes_Model { inCodigo = b, teDescricao = "Z10 Verão quente", dhDataInicio = new DateTime(2026, 6, 1), dhDataFim = new DateTime(2026, 9, 30) }, out string m5);
                return (periodo, total, ok, logic.ApagaRegisto(c, out string m6), logic.ApagaRegisto(a, out string m7), logic.ApagaRegisto(a, out string m8),
                    logic.DevolveRegistos(0, new DateTime(2027, 1, 1), new DateTime(2027, 12, 31), 1, 10, out int t2).Count);
            });
            Assert.Equal("Z10 Inverno,Z10 Páscoa", noPeriodo);
            Assert.Equal(2, paginas);
            Assert.True(alterado);
            Assert.False(comConteudo);
            Assert.True(apagado);
            Assert.False(inexistente);
            Assert.Equal(0, nenhuma);
            Assert.Equal("Z10 Verão quente", BaseDados.Escalar("gestoc", "SELECT teDescricao FROM tbWeb_Promocoes WHERE dhDataFim = '2026-09-30'"));
        }

        [Fact]
        public void ConteudosEFotosDasPromocoes()
        {
            var pasta = Path.Combine(Path.GetTempPath(), "z10dossiers");
            if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            var anterior = BaseDados.Escalar("gestoc", "SELECT teValor FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'");
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Promocoes_Conteudo; DELETE FROM tbWeb_Promocoes; INSERT INTO tbWeb_Promocoes VALUES (9001,'Z10 Inverno','2026-01-01 08:00','2026-02-28');" +
                "REPLACE INTO tbGlobais VALUES ('Viaturas;Dossiers;Pasta','" + pasta + "')");
            try
            {
                var (caminho, segundo, lista, alterado, apagado, inexistente, semPromocao) = AspNet.Executa(() =>
                {
                    var logic = new tbWeb_Promocoes_Conteudo_Logic();
                    var foto = new Foto_Model { TipoFicheiro = ".jpg", Bytes = new byte[] { 1, 2, 3 } };
                    var id = logic.AdicionaFotosPromocoes(foto, 9001, 0, out string m1);
                    var id2 = logic.AdicionaFotosPromocoes(foto, 9001, 0, out string m2);
                    var conteudo = logic.DevolveRegistos(id, 9001).Single();
                    var outro = logic.DevolveRegistos(id2, 0).Single();
                    conteudo.teCaminho = "/tmp/z10.jpg";
                    var ok = logic.AtualizaRegisto(conteudo, out string m3);
                    bool recusada;
                    try { logic.AdicionaFotosPromocoes(foto, 9999, 0, out string m4); recusada = false; }
                    catch (ArgumentException) { recusada = true; }
                    return (logic.DevolveRegistos(id, 0).Single().teCaminho == "/tmp/z10.jpg" ? outro.teCaminho : "", id2 > id,
                        logic.DevolveRegistos(0, 9001).Count, ok, logic.ApagaRegisto(id, 9001, out string m5), logic.ApagaRegisto(id, 9001, out string m6), recusada);
                });
                Assert.StartsWith(Path.Combine(pasta, "Campanhas", "9001"), caminho.Replace('\\', '/'));
                Assert.EndsWith(".jpg", caminho);
                Assert.True(segundo);
                Assert.Equal(2, lista);
                Assert.True(alterado);
                Assert.True(apagado);
                Assert.False(inexistente);
                Assert.True(semPromocao);
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(pasta, "Campanhas", "9001", "9001_01.jpg")));
                Assert.Equal(2, Directory.GetFiles(Path.Combine(pasta, "Campanhas", "9001")).Length);
            }
            finally
            {
                BaseDados.Executa("gestoc", anterior == null ? "DELETE FROM tbGlobais WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'"
                    : "UPDATE tbGlobais SET teValor = '" + anterior + "' WHERE teDesignacao = 'Viaturas;Dossiers;Pasta'");
                if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void UtilizadoresComSenhaEncriptada()
        {
            BaseDados.Executa("gestoc", "DELETE FROM tbWeb_Utilizadores WHERE Utilizador LIKE 'z10%'");
            var (novo, repetido, existe, porNome, senha, alterado, apagado) = AspNet.Executa(() =>
            {
                var logic = new tbWeb_Utilizadores_Logic();
                var ok = logic.AdicionaRegisto(new tbWeb_Utilizadores_Model { Utilizador = "z10ana", IdCliente = 1001, Nome = "Z10 Ana Sousa", Email = "ana@z10.pt", NifRegisto = "500000001",
                    SenhaAcesso = "segredo", ChaveDesbloqueio = "desbloqueio01", Chave = "aplicacao" }, out string m1);
                logic.AdicionaRegisto(new tbWeb_Utilizadores_Model { Utilizador = "z10rui", IdCliente = 1001, Nome = "Z10 Rui", SenhaAcesso = "outra", ChaveDesbloqueio = "desbloqueio02", Chave = "aplicacao" }, out string m2);
                var repetir = logic.AdicionaRegisto(new tbWeb_Utilizadores_Model { Utilizador = "z10ana", IdCliente = 1, SenhaAcesso = "x", ChaveDesbloqueio = "desbloqueio03", Chave = "aplicacao" }, out string m3);
                var ana = logic.DevolveRegistos("", 0, "", "", "Ana Sousa", 1, 10, out int t1).Single();
                ana.SenhaAcesso = "nova senha";
                ana.Chave = "aplicacao";
                var mudou = logic.AtualizaRegisto(ana, out string m4);
                var lida = logic.DevolveRegistos("z10ana", 0, "", "", "", null, null, out int t2).Single();
                logic.DevolveRegistos("", 1001, "", "", "", 1, 1, out int paginas);
                return (ok && paginas == 2, !repetir && m3.Contains("Duplicate"), logic.ExisteUtilizador("z10ana", out string m5) && !logic.ExisteUtilizador("z10nada", out string m6),
                    ana.Email, lida.SenhaAcesso != "nova senha" && logic.DesencriptaSenha(lida.SenhaAcesso, "desbloqueio01", "aplicacao") == "nova senha", mudou,
                    logic.ApagaRegisto("z10rui", out string m7) && !logic.ApagaRegisto("z10rui", out string m8));
            });
            Assert.True(novo);
            Assert.True(repetido);
            Assert.True(existe);
            Assert.Equal("ana@z10.pt", porNome);
            Assert.True(senha);
            Assert.True(alterado);
            Assert.True(apagado);
            Assert.Equal(1L, BaseDados.Escalar("gestoc", "SELECT COUNT(*) FROM tbWeb_Utilizadores WHERE Utilizador LIKE 'z10%'"));
        }
    }
}
