/*
 * Wraps Web_Viaturas_Incidencias_Dal for paged reads and inserts, and stores incident attachments
 * on disk. AdicionaAnexosIncidencia checks its input, asks ConstroiCaminhoFotoSemDocumento for the
 * next free file name in a per-incidencia folder under the configured dossier root, writes the
 * bytes there, and records the path through Web_Viaturas_Incidencias_Conteudo_Logic.
 * DevolveFotoIncidencia works the other way: it looks up the path by content record and opens the
 * file for reading, logging and rethrowing any failure.
 */
using Dal.GestocOnline.Data;
using Dal.RotaMais;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.Zensazo;
using Logic.PelneRex;
using Model.Zensazo;
using Model.RotaMais;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;

namespace Logic.PelneRex
{
    public class Web_Viaturas_Incidencias_Logic
    {
        private Web_Viaturas_Incidencias_Dal tbWebViaturasIncidenciasDal;

        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RotaMais/");
        string con = "";
        public Web_Viaturas_Incidencias_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebViaturasIncidenciasDal = new Web_Viaturas_Incidencias_Dal(con);
        }
        public Web_Viaturas_Incidencias_Logic(string con)
        {
            this.con = con;
            tbWebViaturasIncidenciasDal = new Web_Viaturas_Incidencias_Dal(con);
        }

        /// <summary>
        /// Paging values are nullable and passed through as they are; totalRegistos is filled in by
        /// the Dal.
        /// </summary>
        public List<Web_Viaturas_Incidencias_Model> DevolveRegistos(int inRegisto, int inMotivo, string viatura, int? pagina, int? numeroRegistos, DateTime dataIni, DateTime dataFim, out int totalRegistos)
        {
            string fileNameSql = pastaFicheirosSql + "tbWebViaturas_Incidencias.sql";
            List<Web_Viaturas_Incidencias_Model> listatbWeb_Viaturas_Incidencias = tbWebViaturasIncidenciasDal.DevolveRegistos(inRegisto, inMotivo, viatura, pagina, numeroRegistos, dataIni, dataFim, out totalRegistos, fileNameSql);
            return listatbWeb_Viaturas_Incidencias;
        }

        public int AdicionaRegisto(Web_Viaturas_Incidencias_Model model, out string saiM)
        {
            return tbWebViaturasIncidenciasDal.AdicionaRegisto(model, out saiM);
        }

        /// <summary>
        /// The file is written before the content row is inserted, so when the insert fails the
        /// file stays on disk and an exception is thrown.
        /// </summary>
        public int AdicionaAnexosIncidencia(Model.RotaMais.Anexos_Model anexo, string matricula, int incidencia, string designacao, out string saiMensagem)
        {
            if (incidencia <= 0)
                throw new ArgumentException("A Incidência têm que estar definida.");

            // Rejects an extension that holds characters invalid in file names, since it becomes
            // part of the built path. A null TipoFicheiro passes and produces a name with no
            // extension.
            if (anexo.TipoFicheiro != null && anexo.TipoFicheiro.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("O tipo de ficheiro indicado não é válido.");

            FileStream wrt;
            string relativePath = "/Fotos/" + Guid.NewGuid().ToString() + "." + anexo.TipoFicheiro;
            string path = HostingEnvironment.MapPath(relativePath);
            string fileName = string.Empty;

            try
            {
                // Any exception here, such as no matching dossier global, is rethrown with a
                // message pointing at the Gestoc global folder setting, with the original text
                // appended.
                fileName = ConstroiCaminhoFotoSemDocumento(matricula, incidencia, anexo.TipoFicheiro, out saiMensagem);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Gestoc(Globais)" + ex.Message);
            }

            wrt = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            wrt.Write(anexo.Bytes, 0, anexo.Bytes.Length);
            wrt.Close();
            wrt.Dispose();

            Web_Viaturas_Incidencias_Conteudo_Model tbWeb_Viaturas_Incidencias_Conteudo_Model = new Web_Viaturas_Incidencias_Conteudo_Model()
            {
                inIncidencia = incidencia,
                teDesignacao = designacao,
                teCaminho = fileName
            };

            // Uses the default constructor, so the row is written through the
            // "Global_ConnectionGestoc" connection and not this instance's con.
            int inRegisto = new Web_Viaturas_Incidencias_Conteudo_Logic().AdicionaRegisto(tbWeb_Viaturas_Incidencias_Conteudo_Model, out saiMensagem);

            if (inRegisto == 0)
            {
                throw new ArgumentException("Erro ao inserir o Conteudo - " + saiMensagem);
            }

            return inRegisto;
        }

        /// <summary>
        /// Returns the full path for the next attachment of an incidencia, in the form
        /// &lt;root&gt;\Incidencias\&lt;incidencia&gt;\&lt;incidencia&gt;_&lt;NN&gt;&lt;ext&gt;.
        /// The root is the teValor of the first "Viaturas;Dossiers;Pasta" global. The folder is
        /// created when missing, and saiMensagem is "OK" on every path that returns.
        /// </summary>
        private string ConstroiCaminhoFotoSemDocumento(string matricula, int incidencia, string tipo, out string saiMensagem)
        {
            // Normalises the extension: "jpg" becomes ".jpg", ".jpg" stays as it is, and null or
            // empty adds nothing.
            if (!string.IsNullOrEmpty(tipo) && !tipo.StartsWith(".")) tipo = "." + tipo;
            string retorno = "";
            string t = "";
            tbGlobais_Model globalDossierViaturas = new tbGlobais_Logic().DevolveRegistos("Viaturas;Dossiers;Pasta").First();
            t = globalDossierViaturas.teValor;

            t += string.Format("\\Incidencias\\{0}", incidencia);

            DirectoryInfo d = new DirectoryInfo(t);
            if (!d.Exists)
            {
                d.Create();
            }

            retorno = d.FullName;

            // Uses the longest name, then the highest by text order, and skips Thumbs files, so
            // 1_100 comes after 1_99.
            FileInfo lastFile = d.GetFiles().Where(x => !x.FullName.Contains("Thumbs")).OrderByDescending(p => Path.GetFileNameWithoutExtension(p.Name).Length).ThenByDescending(p => p.FullName).FirstOrDefault();
            if (lastFile != null)
            {
                string lastFileFullNameOnly = Path.GetFileName(lastFile.FullName);
                // Keeps the text before the first dot, so "7_03.jpg" gives "7_03".
                object fileExample = lastFileFullNameOnly.Split('.').GetValue(0);//exemplo 1_01.jpg

                string fileExampleName = fileExample.ToString();
                // Strips the "<incidencia>_" prefix; with incidencia 7, "7_03" becomes "03".
                string fileExampleNumber = Regex.Replace(fileExampleName, incidencia.ToString() + "_", "");

                int parseFileExampleNumber = 0;
                int.TryParse(fileExampleNumber, out parseFileExampleNumber);
                string nomeSemNumero;
                if (parseFileExampleNumber != 0)
                {
                    // Adds one and pads results below 10: "03" gives "04", "09" gives "10", and
                    // "99" gives "100". A name that fails to parse, or parses as 0, goes to the
                    // else branch instead.
                    if (int.Parse(fileExampleNumber) + 1 < 10)
                    {
                        fileExampleNumber = "0" + (int.Parse(fileExampleNumber) + 1).ToString();
                    }
                    else
                    {
                        fileExampleNumber = (int.Parse(fileExampleNumber) + 1).ToString();
                    }
                }
                else
                {
                    // Falls back to a yyyyMMddHHmmssfff timestamp, then "_" and a random number
                    // from 0 to 99. That name is longer than the usual counter names, so once one
                    // exists it is picked as the last file, fails to parse, and every later name
                    // is a timestamp name too.
                    Random random = new Random();
                    int randomNumber = random.Next(0, 100);
                    string dataCompleta = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    fileExampleNumber = dataCompleta + "_" + randomNumber;
                }
                // Keeps the last file's path up to the first "<incidencia>_" in it, so the new
                // name lands in the same folder.
                nomeSemNumero = lastFile.FullName.Substring(0, lastFile.FullName.IndexOf(incidencia.ToString() + "_"));
                saiMensagem = "OK";
                retorno = nomeSemNumero + incidencia.ToString() + "_" + fileExampleNumber + tipo;
            }
            else
            {
                saiMensagem = "OK";
                // When the folder is empty or holds only Thumbs files, the first name is
                // "<incidencia>_01", for example "7_01.jpg".
                retorno = d.FullName + "\\" + incidencia.ToString() + "_01" + tipo;
            }
            return retorno;
        }

        /// <summary>
        /// Returns an open FileStream for content record inRegisto; the caller owns the stream and
        /// must dispose it.
        /// </summary>
        public Stream DevolveFotoIncidencia(int inRegisto)
        {
            string step = "begin";
            try
            {
                // Passes 0 for inIncidencia and uses the default constructor, so the lookup goes
                // through the "Global_ConnectionGestoc" connection.
                List<Web_Viaturas_Incidencias_Conteudo_Model> listatbWeb_ViaturasIncidencias_Conteudo_Model = new Web_Viaturas_Incidencias_Conteudo_Logic().DevolveRegistos(inRegisto, 0);

                if (listatbWeb_ViaturasIncidencias_Conteudo_Model == null || !listatbWeb_ViaturasIncidencias_Conteudo_Model.Any())
                {
                    throw new Exception("O id indicado(" + inRegisto.ToString() + ") não existe na tabela tbWeb_Incidencias_Conteudo.");
                }

                step = "read file from file system";

                string filepath = listatbWeb_ViaturasIncidencias_Conteudo_Model.First().teCaminho;
                FileStream fs = File.OpenRead(filepath);

                step = "returning";

                return fs;
            }
            catch (Exception ex)
            {
                // Builds one message from the step reached, the exception text and any inner
                // exception's text. It logs that message under "Receção Ativa" through
                // Auxiliar_Logic, then rethrows it wrapping the original exception.
                string msg = "Excepção no DownloadFoto @step: " + step + "; InnerException: " + ex.Message;
                if (ex.InnerException != null) msg += "; InnerInnerException: " + ex.InnerException.Message;

                new Auxiliar_Logic().AdicionaErro("Receção Ativa", msg, ex.Message);

                throw new Exception(msg, ex);
            }
        }
    }
}
