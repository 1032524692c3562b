/*
 * Checks that the point-of-sale DocumentoLogic exports a sales document and an operator closing
 * report to PDF, and that a missing template surfaces as an exception message. It also supplies
 * TextoPdf, which the other report test classes reuse to search a PDF's first-page text.
 */
using System;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using Logic.Pos;
using Xunit;

namespace Logic.Tests
{
    public class PosTests
    {
        /// <summary>The text drawn on the first page of a PDF (its content stream, inflated).</summary>
        internal static string TextoPdf(string caminho)
        {
            // The page bytes are decoded as ISO-8859-1, so every byte maps to exactly one
            // character and accented text survives for Contains. The reader is closed even if
            // decoding throws.
            var leitor = new PdfReader(caminho);
            try { return Encoding.GetEncoding("ISO-8859-1").GetString(leitor.GetPageContent(1)); }
            finally { leitor.Close(); }
        }

        [Fact]
        public void DocumentoEFechoDeOperadorExportadosParaPdf()
        {
            var (documento, textoDocumento, fecho, documentoMantido, textoFecho, erro) = AspNet.Executa(() =>
            {
                var logic = new DocumentoLogic();
                var caminho = logic.ConstroiRelatorio("FT_A4.rpt", "FT", 4712, 2);
                var texto = PosTests.TextoPdf(caminho);
                // The closing report's file name is built from the timestamp's digits (year,
                // month, day, hour, minute, second), then the branch 3, then the operator 7, as
                // the EndsWith assertion below shows.
                var caminhoFecho = logic.ConstroiRelatorioFechoOperador("Fecho_Operador.rpt", new DateTime(2026, 3, 5, 18, 30, 15), 7, 3);
                var textoFecho = PosTests.TextoPdf(caminhoFecho);
                string mensagem = "";
                try { logic.ConstroiRelatorioRecibo("POST_Falta.rpt", "RE", 1); }
                catch (Exception e) { mensagem = e.Message; }
                return (caminho, texto, caminhoFecho, File.Exists(caminho), textoFecho, mensagem);
            });
            Assert.EndsWith("FT_4712.pdf", documento);
            Assert.Contains("Documento_Tipo: FT", textoDocumento);
            Assert.Contains("Documento_Numero: 4712", textoDocumento);
            Assert.Contains("Copia: 2", textoDocumento);
            Assert.EndsWith("20260305183015_3_7.pdf", fecho);
            Assert.True(documentoMantido);
            // In the rendered page text the date appears as day-month-year, separated by dashes.
            Assert.Contains("Data: 05-03-2026", textoFecho);
            Assert.Contains("Operador: 7", textoFecho);
            Assert.Contains("Filial: 3", textoFecho);
            Assert.StartsWith("Excepção no GenerateReport @step (erro: 1): Load report file:", erro);
            Assert.Contains("POST_Falta.rpt", erro);
        }
    }
}
