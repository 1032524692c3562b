/*
 * Fills the form fields of a PDF template from the Reports folder with a sales document number,
 * vehicle data and client data, then returns a read stream over the filled copy saved in
 * ReportsTemp. The template and output paths are checked to stay inside their folders before any
 * file is touched. The template is copied to a "_TMP" file, which a PdfStamper reads while it
 * writes the final file. Each of the three lookups runs only when its keys are given, and the
 * temporary copy is deleted once the reader is closed.
 */
using iTextSharp.text.pdf;
using Logic.Zensazo;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.IO;

namespace Logic.Auxiliar
{
    public class DocumentosPDF_Logic
    {
        /// <summary>
        /// Data access objects that the PDF builder uses to look up the sales header, vehicle and
        /// client records by the keys it receives.
        /// </summary>
        private readonly tbVendas_Cabecalhos_Logic tbVendas_Cabecalhos_Logic = new tbVendas_Cabecalhos_Logic();
        private readonly tbViaturas_Logic tbViaturas_Logic = new tbViaturas_Logic();
        private readonly tbClientes_Logic tbClientes_Logic = new tbClientes_Logic();

        /// <summary>
        /// Versão 09/01/2020: Construção de documento PDF a partir de template. Só permite template ao nível do documento.
        /// </summary>
        public Stream ConstroiPDF_StringPath(int inDocumento_Numero, string teDoc_Tipo, string teMatricula, int inCod_Cliente, string teDocumentoNome, string teFicheiroNome)
        {
            // "OK" marks that no validation has failed; the catch block uses it to tell a known
            // validation message apart from an unexpected error.
            string trataErro = "OK";
            try
            {
                // Verifica se nome do template tem extensão pdf
                string extensao = Path.GetExtension(teFicheiroNome);
                // The comparison is case-insensitive, so ".PDF" passes; a name with no extension
                // gives an empty string and is rejected.
                if (extensao.ToLower() != ".pdf")
                {
                    trataErro = "Extenção do ficheiro não é '.pdf'";
                    throw new Exception(trataErro);
                }

                //Verifica se o ficheiro existe
                string pastaReports = HostingEnvironment.ApplicationPhysicalPath + @"\Reports\";
                string sourceFilePath = pastaReports + teFicheiroNome;
                // Blocks names such as "..\x.pdf", whose full path resolves outside Reports,
                // before the file is checked or copied.
                if (!EstaDentroDaPasta(pastaReports, sourceFilePath))
                {
                    trataErro = "Nome do ficheiro não é válido";
                    throw new Exception(trataErro);
                }
                if (!File.Exists(sourceFilePath))
                {
                    trataErro = "Ficheiro não existe na pasta de Reports do WcfGestoc";
                    throw new Exception(trataErro);
                }

                // Reports Temporários
                string reportsTemp = HostingEnvironment.ApplicationPhysicalPath + @"ReportsTemp\";

                //Nome ficheiro, baseado no numero do documento, para ser exportado
                string tempFilePath_temp = "";
                string tempFilePath = "";

                //Verifica se uma das variáveis está preenchida
                if ((inDocumento_Numero <= 0 || string.IsNullOrEmpty(teDoc_Tipo))
                                            && inCod_Cliente <= 0 && string.IsNullOrEmpty(teMatricula))
                {
                    trataErro = "Parâmetros não aceites. Verificar valores da assinatura do método";
                    throw new Exception(trataErro);
                }

                // Both output names come from teDocumentoNome; for example, "Fatura12" gives
                // "Fatura12_TMP.pdf" and "Fatura12.pdf".
                tempFilePath_temp = reportsTemp + teDocumentoNome + "_TMP.pdf";
                tempFilePath = reportsTemp + teDocumentoNome + ".pdf";
                // The document name is caller input, so both built paths are checked to stay
                // inside ReportsTemp.
                if (!EstaDentroDaPasta(reportsTemp, tempFilePath_temp) || !EstaDentroDaPasta(reportsTemp, tempFilePath))
                {
                    trataErro = "Nome do documento não é válido";
                    throw new Exception(trataErro);
                }

                //Copia ficheiro com o template para destino com nome construído
                File.Copy(sourceFilePath, tempFilePath_temp, true);

                //Leitura do pdf e do stram para escrita
                var reader = new iTextSharp.text.pdf.PdfReader(tempFilePath_temp);
                // FileMode.Create overwrites an earlier output with the same name, and
                // FileShare.None keeps other handles off it while it is being written.
                var saida = new FileStream(tempFilePath, FileMode.Create, FileAccess.Write, FileShare.None);
                PdfStamper stamper = new PdfStamper(reader, saida);

                //Variável que dá acesso dos campos do formulário no template (no crystal convertido)
                var f = stamper.AcroFields;

                // ####################### ENCARREGA QUERIES E COLOCA VALORES NOS CAMPOS:  #######################
                // DOCUMENTO
                if (inDocumento_Numero > 0 && !string.IsNullOrEmpty(teDoc_Tipo))
                {
                    // Only the document type and number act as filters here; of any matches, only
                    // the first is used.
                    tbVendas_Cabecalhos_Model tbVendas_CabecalhosModel_model = tbVendas_Cabecalhos_Logic
                        .DevolveRegistos(new List<int> { 0 }, false, new List<string> { teDoc_Tipo }, DateTime.MinValue, DateTime.MinValue,
                                DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, inDocumento_Numero, "", 0, 0, out _, "", "", 0, 0, null, null, null, null, null, null, null, null, null, null, null).FirstOrDefault();
                    if (tbVendas_CabecalhosModel_model != null)
                    {
                        // Field names must match the form field names in the template; with
                        // iTextSharp, a name that the template lacks is ignored and SetField
                        // returns false.
                        f.SetField("inDocumento_Numero", tbVendas_CabecalhosModel_model.inDocumento_Numero.ToString());
                    }
                }

                // VIATURA
                if (!string.IsNullOrEmpty(teMatricula))
                {
                    tbViaturas_Model tbViaturas_Model_model = tbViaturas_Logic.DevolveRegistos(teMatricula,
                        null, null, out _).FirstOrDefault();
                    if (tbViaturas_Model_model != null)
                    {
                        f.SetField("teMatricula", tbViaturas_Model_model.teMatricula);
                        f.SetField("teMarca", tbViaturas_Model_model.teMarca);
                        f.SetField("teModelo", tbViaturas_Model_model.teModelo);
                        f.SetField("teChassi", tbViaturas_Model_model.teChassi);
                        f.SetField("teComplementar_1", tbViaturas_Model_model.teComplementar_1);
                        f.SetField("teLivrete", tbViaturas_Model_model.teLivrete);
                        // The registration booklet date is written as day/month/year, for example
                        // 09/01/2020.
                        f.SetField("dhData_Livrete", tbViaturas_Model_model.dhData_Livrete.ToString("dd/MM/yyyy"));
                        f.SetField("teComplementar_2", tbViaturas_Model_model.teComplementar_2);
                        f.SetField("teComplementar_3", tbViaturas_Model_model.teComplementar_3);
                        f.SetField("teComplementar_4", tbViaturas_Model_model.teComplementar_4);
                        f.SetField("teComplementar_6", tbViaturas_Model_model.teComplementar_6);
                        f.SetField("teComplementar_7", tbViaturas_Model_model.teComplementar_7);
                        f.SetField("teComplementar_8", tbViaturas_Model_model.teComplementar_8);
                        f.SetField("teCor", tbViaturas_Model_model.teCor);
                        f.SetField("teCilindrada", tbViaturas_Model_model.teCilindrada);
                        f.SetField("teCombustivel", tbViaturas_Model_model.teCombustivel);
                        f.SetField("teTipo", tbViaturas_Model_model.teTipo);
                        f.SetField("inProprietario", tbViaturas_Model_model.inProprietario.ToString());
                    }
                }

                // CLIENTES
                if (inCod_Cliente > 0)
                {
                    // The client is looked up by code alone, and only the first match fills the
                    // fields.
                    tbClientes_Model tbClientes_Model_model = tbClientes_Logic.DevolveRegistos("", inCod_Cliente, "",
                            0, null, 0, "", "", "", null, null).FirstOrDefault();
                    if (tbClientes_Model_model != null)
                    {
                        f.SetField("teNome", tbClientes_Model_model.teNome);
                        f.SetField("teMorada", tbClientes_Model_model.teMorada);
                        f.SetField("Localidade", tbClientes_Model_model.nmLocalidadeDescricao);
                        f.SetField("Codigo_Postal", tbClientes_Model_model.nmCodigosPostaisDescricao);
                        f.SetField("teContribuinte", tbClientes_Model_model.teContribuinte);
                    }
                }

                // The stamper is closed first so the filled fields are written to the output
                // stream before that stream closes.
                stamper.Close();
                saida.Close();
                reader.Close();
                // The reader is released before the temporary copy is deleted, because it was
                // opened from that file.
                reader.Dispose();

                //Apaga ficheiro tmp
                File.Delete(tempFilePath_temp);

                //Lê o ficheiro criado
                FileStream fs = new FileStream(tempFilePath, FileMode.Open, FileAccess.Read);
                // The caller owns this stream and must dispose of it; the filled PDF stays in
                // ReportsTemp afterwards.
                return fs;
            }
            catch (Exception e)
            {
                // A failed validation is thrown again with its own message. Any other error, such
                // as a failing lookup or an unreadable PDF, gets the generic prefix plus the
                // original message.
                if (trataErro != "OK")
                {
                    throw new Exception(trataErro);
                }
                trataErro = "Erro ao criar PDF. Exception: " + e.Message;
                throw new Exception(trataErro);
            }
        }

        /// <summary>
        /// Turns both paths into full paths, so "." and ".." are resolved, and then does a
        /// case-insensitive prefix test. For example, the base C:\app\Reports\ with
        /// C:\app\Reports\..\x.pdf resolves to C:\app\x.pdf and returns false.
        /// </summary>
        private static bool EstaDentroDaPasta(string pasta, string caminho)
        {
            string pastaBase = Path.GetFullPath(pasta);
            // The trailing separator keeps a sibling folder such as C:\app\ReportsX from matching
            // the base C:\app\Reports.
            if (!pastaBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                pastaBase += Path.DirectorySeparatorChar;
            return Path.GetFullPath(caminho).StartsWith(pastaBase, StringComparison.OrdinalIgnoreCase);
        }
    }
}
