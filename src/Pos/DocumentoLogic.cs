/*
 * Builds PDF files from Crystal Reports templates stored under the application's Reports folder.
 * Each public method calls a private partner that loads the named template and sets its
 * parameters. The public method then derives a file name from its arguments, deletes any file of
 * that name in ReportsTemp, exports the report there and returns the absolute path. Each pair
 * shares a step string passed by reference, so a failure inside the partner is reported with the
 * last stage it reached. The class keeps no state between calls, but two calls with the same
 * arguments write to the same file.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System;
using System.IO;
using System.Timers;
using System.Web.Hosting;
using Logic;

namespace Logic.Pos
{
    public class DocumentoLogic
    {
        /// <summary>
        /// Produces the PDF for one document and returns its absolute path. nome is the template
        /// file name relative to Reports. tipoDoc and numDoc build the output name and, with
        /// numVias, the report parameters.
        /// </summary>
        public string ConstroiRelatorio(string nome, String tipoDoc, int numDoc, int numVias)
        {
            // step names the stage for error messages and is also rewritten by
            // GenerateReportInnerDocumento. step2 is a finer marker kept only in this method.
            string step = "begin"; string step2 = "";
            try
            {
                step2 = "1";
                // If loading or setting a parameter fails, step already holds the inner stage
                // while step2 stays "1", and the inner exception's text also names its own marker.
                ReportDocument Report = GenerateReportInnerDocumento(nome, tipoDoc, numDoc, numVias, ref step);
                step = "Export to file";

                step2 = "2";
                step2 = "3";
                // Example: tipoDoc "FT" and numDoc 12 give ReportsTemp\FT_12.pdf, so repeated
                // calls for the same document reuse one file name.
                string rootPathReport = "ReportsTemp\\" + tipoDoc+"_"+ numDoc + ".pdf";
                step2 = "4";
                // ApplicationPhysicalPath is the site's root folder on disk, so the returned value
                // is a file system path, not a URL.
                string pathReport = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + rootPathReport; 
                step2 = "5";
                // The ReportsTemp folder must already exist: Directory.GetFiles throws otherwise,
                // and the error is reported under this step.
                step = "Delete Existing Files";
                step2 = "5.1";
                // Only an earlier copy of this document is removed, so files returned to other
                // callers stay in place.
                string[] files = System.IO.Directory.GetFiles(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath+"\\ReportsTemp\\",Path.GetFileName(pathReport));
                foreach (String file in files)
                {
                    // Each file is opened and closed with iTextSharp before it is deleted. A file
                    // that iTextSharp cannot parse as a PDF is still deleted.
                    try
                    {
                        using (iTextSharp.text.pdf.PdfReader pdfReader = new iTextSharp.text.pdf.PdfReader(file))
                        {
                            pdfReader.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // If deletion fails, for example while another process holds the file open,
                    // the exception reaches the outer catch and no export is attempted.
                    System.IO.File.Delete(file);
                };
                // The export runs after the cleanup, so the cleanup never removes the new file.
                step = "Export to file: " + pathReport;
                step2 = "6 - "+pathReport;
                // If the export fails, the exception reaches the outer catch with step and step2
                // naming the target path.
                Report.ExportToDisk(ExportFormatType.PortableDocFormat, pathReport);
                // Close releases the template loaded by the inner method. The exported file stays
                // on disk for the caller.
                Report.Close();
                return pathReport;
            }
            catch (Exception ex)
            {
                // GetBaseException gives the deepest message, so the text shows the root cause
                // while the original exception is kept as InnerException.
                string exp = "Excepção no GenerateReport @step (erro: " + step2 + "): " + step + "; Exception: " + ex.GetBaseException().Message;
                throw new Exception(exp, ex);
            }
        }

        /// <summary>
        /// Loads the template from Reports\nome and sets four parameters by name. These names must
        /// match parameters defined in the template file.
        /// </summary>
        private ReportDocument GenerateReportInnerDocumento(String nome, string tipoDoc, int numDoc, int numVias, ref String step)
        {
            // step2 is local, so it appears only in this method's own error message.
            String step2 = "";
            try
            {
                Auxiliar_Logic lAux = new Auxiliar_Logic();

                string relativeReportPath = @"Reports\" + nome;

                step = "Map Report Path";
                step2 = "1";
                string reportPath = HostingEnvironment.ApplicationPhysicalPath + relativeReportPath;
                step = "Instantiate ReportDocument"; 
                step2 = "2";
                ReportDocument reportDocument = new ReportDocument();

                step = "Load report file: " + reportPath;
                step2 = "3";
                reportDocument.Load(reportPath);  

                step = "Set parameters";
                step2 = "4";
                reportDocument.SetParameterValue("Documento_Tipo", tipoDoc);
                step2 = "5";
                reportDocument.SetParameterValue("Documento_Numero", numDoc);
                step2 = "6";
                reportDocument.SetParameterValue("Copia", numVias);
                step2 = "7";
                // Motivo_Anulacao is always set to 1, whatever the arguments are.
                reportDocument.SetParameterValue("Motivo_Anulacao", 1);
                step2 = "FIM";
                return reportDocument;
            }
            catch (Exception ex)
            {
                // The new exception carries only text, not ex. The caller's GetBaseException
                // therefore returns this exception, whose message already includes the root cause.
                throw new Exception("ERRO (step: " + step + ") (GenerateReportInner) > " + step2 + " > " + ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// Follows the same flow as ConstroiRelatorio for a receipt template. It has no copy count
        /// and does not open existing files before deleting them.
        /// </summary>
        public string ConstroiRelatorioRecibo(string nome, String tipoDoc, int numDoc)
        {
            string step = "begin"; string step2 = "";
            try
            {
                step2 = "1";
                ReportDocument Report = GenerateReportInnerRecibo(nome, tipoDoc, numDoc, ref step);
                step = "Export to file";


                step2 = "2";
                step2 = "3";
                // Example: tipoDoc "RC" and numDoc 5 give the file name RC_5.pdf inside
                // ReportsTemp.
                string rootPathReport = "\\ReportsTemp\\" + tipoDoc + "_" + numDoc + ".pdf";
                step2 = "4";
                string pathReport = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + rootPathReport;
                step2 = "5";
                step = "Delete Existing Files";
                step2 = "5.1";
                string[] files = System.IO.Directory.GetFiles(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "\\ReportsTemp\\", Path.GetFileName(pathReport));
                foreach (String file in files)
                {
                    // Any file of that name is deleted directly. An exception here stops the
                    // method before the export.
                    System.IO.File.Delete(file);
                };
                step = "Export to file: " + pathReport;
                step2 = "6 - " + pathReport;
                Report.ExportToDisk(ExportFormatType.PortableDocFormat, pathReport);
                // The template is released after export. If an earlier step throws, the method
                // exits through the catch before reaching this line.
                Report.Close();
                return pathReport;
            }
            catch (Exception ex)
            {
                string exp = "Excepção no GenerateReport @step (erro: " + step2 + "): " + step + "; Exception: " + ex.GetBaseException().Message;
                throw new Exception(exp, ex);
            }
        }

        /// <summary>
        /// Sets the receipt number and type under their own parameter names, which the receipt
        /// template must define.
        /// </summary>
        private ReportDocument GenerateReportInnerRecibo(String nome, string tipoDoc, int numDoc, ref String step)
        {
            String step2 = "";
            try
            {
                Auxiliar_Logic lAux = new Auxiliar_Logic();

                string relativeReportPath = @"Reports\" + nome;

                step = "Map Report Path";
                step2 = "1";
                string reportPath = HostingEnvironment.ApplicationPhysicalPath + relativeReportPath;
                step = "Instantiate ReportDocument"; 
                step2 = "2";
                ReportDocument reportDocument = new ReportDocument();

                step = "Load report file: " + reportPath;
                step2 = "3";
                reportDocument.Load(reportPath);  

                step = "Set parameters";
                step2 = "4";
                // O parâmetro deverá indicar a numeração do recibo e o tipo
                reportDocument.SetParameterValue("inDocumentoNumero", numDoc);
                step2 = "5";
                reportDocument.SetParameterValue("teDocumentoTipo", tipoDoc);
                step2 = "FIM";
                return reportDocument;
            }
            catch (Exception ex)
            {
                throw new Exception("ERRO (step: " + step + ") (GenerateReportInner) > " + step2 + " > " + ex.GetBaseException().Message);
            }
        }                


        /// <summary>
        /// Builds the closing report for one inOperador and byFilial pair on the given data and
        /// returns the PDF path.
        /// </summary>
        public string ConstroiRelatorioFechoOperador(string nome, DateTime data, int inOperador, int byFilial)
        {
            string step = "begin"; string step2 = "";
            try
            {
                step2 = "1";
                ReportDocument Report = GenerateReportInnerFechoOperador(nome, data, inOperador, byFilial, ref step);
                step = "Export to file";


                step2 = "2";
                step2 = "3";
                // The name carries the full timestamp to the second. A data at 14:30:05 with
                // byFilial 3 and inOperador 7 ends in 143005_3_7.pdf, so calls at different times
                // on one day write separate files.
                string rootPathReport = "\\ReportsTemp\\" + string.Format("{0}_{1}_{2}.pdf",data.ToString("yyyyMMddHHmmss"), byFilial, inOperador);
                step2 = "4";
                string pathReport = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + rootPathReport;
                step2 = "5";
                step = "Delete Existing Files";
                step2 = "5.1";
                string[] files = System.IO.Directory.GetFiles(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "\\ReportsTemp\\", Path.GetFileName(pathReport));
                foreach (String file in files)
                {
                    // Only a file with exactly this timestamp, branch value and operator value is
                    // removed, so earlier reports for other times remain in ReportsTemp.
                    System.IO.File.Delete(file);
                };
                step = "Export to file: " + pathReport;
                step2 = "6 - " + pathReport;
                Report.ExportToDisk(ExportFormatType.PortableDocFormat, pathReport);
                // Close runs only after a successful export and releases the loaded template.
                Report.Close();
                return pathReport;
            }
            catch (Exception ex)
            {
                // The message reports step2 from this method and step as last set by either
                // method.
                string exp = "Excepção no GenerateReport @step (erro: " + step2 + "): " + step + "; Exception: " + ex.GetBaseException().Message;
                throw new Exception(exp, ex);
            }
        }

        /// <summary>
        /// Loads the template from Reports\nome and sets its date, operator and branch parameters.
        /// </summary>
        private ReportDocument GenerateReportInnerFechoOperador(String nome, DateTime data, int inOperador, int byFilial, ref String step)
        {
            String step2 = "";
            try
            {
                Auxiliar_Logic lAux = new Auxiliar_Logic();
                string relativeReportPath = @"Reports\" + nome;

                step = "Map Report Path";
                step2 = "1";
                string reportPath = HostingEnvironment.ApplicationPhysicalPath + relativeReportPath;
                step = "Instantiate ReportDocument";
                step2 = "2";
                ReportDocument reportDocument = new ReportDocument();

                step = "Load report file: " + reportPath;
                step2 = "3";
                reportDocument.Load(reportPath);

                step = "Set parameters";
                step2 = "4";
                // Only the date part is passed, as text in dd-MM-yyyy form. The template therefore
                // receives a string, and the time in data has no effect on the report.
                reportDocument.SetParameterValue("Data", data.Date.ToString("dd-MM-yyyy"));
                step2 = "5";
                reportDocument.SetParameterValue("Operador", inOperador);
                step2 = "6";
                reportDocument.SetParameterValue("Filial", byFilial);
                step2 = "FIM";
                return reportDocument;
            }
            catch (Exception ex)
            {
                // On failure, step in the caller shows the stage reached here, while step2 appears
                // only in this message.
                throw new Exception("ERRO (step: " + step + ") (GenerateReportInner) > " + step2 + " > " + ex.GetBaseException().Message);
            }
        }


        /// <summary>
        /// Builds the day closing for one byFilial value. It follows the same flow as the operator
        /// closing, without an operator.
        /// </summary>
        public string ConstroiRelatorioFechoDia(string nome, DateTime data, int byFilial)
        {
            string step = "begin"; string step2 = "";
            try
            {
                step2 = "1";
                ReportDocument Report = GenerateReportInnerFechoDia(nome, data, byFilial, ref step);
                step = "Export to file";


                step2 = "2";
                step2 = "3";
                // The file name keeps the time to the second while the report parameter keeps only
                // the day. Two calls on the same day at different times therefore give two files
                // built from the same parameters.
                string rootPathReport = "\\ReportsTemp\\" + string.Format("{0}_{1}.pdf", data.ToString("yyyyMMddHHmmss"), byFilial);
                step2 = "4";
                string pathReport = System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + rootPathReport;
                step2 = "5";
                step = "Delete Existing Files";
                step2 = "5.1";
                string[] files = System.IO.Directory.GetFiles(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "\\ReportsTemp\\", Path.GetFileName(pathReport));
                foreach (String file in files)
                {
                    System.IO.File.Delete(file);
                };
                step = "Export to file: " + pathReport;
                step2 = "6 - " + pathReport;
                // The PDF is written to the path just cleared above and returned to the caller
                // after Close.
                Report.ExportToDisk(ExportFormatType.PortableDocFormat, pathReport);
                Report.Close();
                return pathReport;
            }
            catch (Exception ex)
            {
                string exp = "Excepção no GenerateReport @step (erro: " + step2 + "): " + step + "; Exception: " + ex.GetBaseException().Message;
                throw new Exception(exp, ex);
            }
        }

        /// <summary>
        /// Loads the template from Reports\nome and sets the date and branch parameters in the same
        /// way as the operator closing.
        /// </summary>
        private ReportDocument GenerateReportInnerFechoDia(String nome, DateTime data, int byFilial, ref String step)
        {
            String step2 = "";
            try
            {
                Auxiliar_Logic lAux = new Auxiliar_Logic();
                string relativeReportPath = @"Reports\" + nome;

                step = "Map Report Path";
                step2 = "1";
                string reportPath = HostingEnvironment.ApplicationPhysicalPath + relativeReportPath;
                step = "Instantiate ReportDocument";
                step2 = "2";
                ReportDocument reportDocument = new ReportDocument();

                step = "Load report file: " + reportPath;
                step2 = "3";
                reportDocument.Load(reportPath);

                step = "Set parameters";
                step2 = "4";
                // As in the operator closing, the date goes in as dd-MM-yyyy text and the time of
                // day is dropped.
                reportDocument.SetParameterValue("Data", data.Date.ToString("dd-MM-yyyy"));
                step2 = "5";
                reportDocument.SetParameterValue("Filial", byFilial);
                step2 = "FIM";
                return reportDocument;
            }
            catch (Exception ex)
            {
                throw new Exception("ERRO (step: " + step + ") (GenerateReportInner) > " + step2 + " > " + ex.GetBaseException().Message);
            }
        }

    }
}
