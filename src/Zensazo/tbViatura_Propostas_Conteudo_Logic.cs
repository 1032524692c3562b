/*
 * Stores and serves photo files linked to proposals in tbViatura_Propostas_Conteudo.
 * AdicionaFotosPropostas checks its input and loads the proposal. It then gets a numbered file
 * path from ConstroiCaminhoFoto under the configured dossiers folder, writes the bytes to disk,
 * and only then inserts a row holding that path. DevolveFotoProposta does the reverse: it finds a
 * content row and opens its stored path for reading. The plain read, insert and delete calls go
 * straight to tbViatura_Propostas_Conteudo_Dal, and reads pass the path of a SQL file in the
 * Querys/Zensazo folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using Dal.Zensazo;
using Model.Zensazo;
using Model.RececaoAtiva;

namespace Logic.Zensazo
{
    public class tbViatura_Propostas_Conteudo_Logic
    {
        /// <summary>
        /// Used by every method of the instance, and built from the same connection string that is
        /// kept in con.
        /// </summary>
        private tbViatura_Propostas_Conteudo_Dal tbViaturaPropostasConteudoDal;
        /// <summary>
        /// Resolved while the object is constructed, before either constructor body runs, so an
        /// instance can only be created during an ASP.NET request; outside one HttpContext.Current
        /// is null.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        private string con = "";

        public tbViatura_Propostas_Conteudo_Logic()
        {
            // Reads the "Global_ConnectionZensazo" configuration record on each construction.
            // AdicionaFotosPropostas and DevolveFotoProposta create instances this way, so they
            // use that connection even when the calling instance was given a different one.
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbViaturaPropostasConteudoDal = new tbViatura_Propostas_Conteudo_Dal(con);
        }

        public tbViatura_Propostas_Conteudo_Logic(string con)
        {
            this.con = con;
            tbViaturaPropostasConteudoDal = new tbViatura_Propostas_Conteudo_Dal(con);
        }

        public List<tbViatura_Propostas_Conteudo_Model> DevolveRegistos(int inRegisto, int inDocumento_Numero_Proposta, string teDocumento_Tipo)
        {
            // The DAL takes the query text from this file. AdicionaFotosPropostas and
            // DevolveFotoProposta both reach the DAL through this method.
            var caminhoFicheiro = pastaFicheirosSql + "tbViatura_Propostas_Conteudo.sql";

            return tbViaturaPropostasConteudoDal.DevolveRegistos(inRegisto, inDocumento_Numero_Proposta, teDocumento_Tipo, caminhoFicheiro);
        }

        public int AdicionaRegisto(tbViatura_Propostas_Conteudo_Model modelo, out string saiMensagem)
        {
            return tbViaturaPropostasConteudoDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inRegisto, out string saiM)
        {
            return tbViaturaPropostasConteudoDal.ApagaRegisto(inRegisto, out saiM);
        }

        public int AdicionaFotosPropostas(Foto_Model foto, int inCodigoProposta, string teDocumentoTipo, out string saiMensagem)
        {
            // Throws only when the proposal number is not positive and the type is also empty;
            // either one alone lets the call continue.
            if (inCodigoProposta <= 0 && string.IsNullOrEmpty(teDocumentoTipo))
                throw new ArgumentException(
                    "Promocoes.inCodigo e Promocoes.inPromocao têm que estar definidos.");

            // The extension becomes part of a file name, so characters Windows forbids in file
            // names, such as path separators, are refused here. A null or empty extension passes
            // and gives a name with no extension, e.g. "123_01".
            if (!string.IsNullOrEmpty(foto.TipoFicheiro) && foto.TipoFicheiro.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException(
                    "O tipo de ficheiro indicado não é válido.");

            var reFotoNome = Guid.NewGuid().ToString();
            var relatorioPath = "\\Fotos\\" + reFotoNome + "." + foto.TipoFicheiro;

            var loMapPath = HostingEnvironment.MapPath(relatorioPath.Replace('\\', '/'));
            // Only the number and type narrow this lookup; every other argument is passed as zero,
            // DateTime.MinValue or an empty string.
            List<tbViatura_Propostas_Model> listaPr = new tbViatura_Propostas_Logic().DevolveRegistos(inCodigoProposta, teDocumentoTipo, 0, 0, 0, DateTime.MinValue,
                DateTime.MinValue, string.Empty, String.Empty, String.Empty, 0, 0, 0, 0, 0);

            if (listaPr == null || !listaPr.Any())
            {
                throw new ArgumentException(
                    "A Proposta identificada não existe na base de dados.");
            }

            // Only the first match is used, and its own number and type, not the method arguments,
            // go into the path and the new row.
            var modelPr = listaPr.First();
            //lista conteudo da proposta.
            var listaRegistosPropostas = DevolveRegistos(0, inCodigoProposta, teDocumentoTipo);

            //criar caminho e criar foto
            var caminhoInterface = string.Empty;

            // Any failure while building the path, such as a missing "Viaturas;Dossiers;Pasta"
            // setting or a folder that cannot be created, is rethrown with a message pointing at
            // the dossiers configuration, followed by the original message.
            try
            {
                caminhoInterface = ConstroiCaminhoFoto(modelPr.inDocumento_Numero, modelPr.teDocumento_Tipo, foto.TipoFicheiro, out saiMensagem);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Zensazo(Globais)" + e.Message);
            }

            //escrever bytes em disco
            var fileStream = new FileStream(caminhoInterface, FileMode.Create, FileAccess.Write);
            // The whole byte array is written in one call. The file was opened with
            // FileMode.Create, which replaces any file already at that path.
            fileStream.Write(foto.Bytes, 0, foto.Bytes.Length);
            fileStream.Close();
            fileStream.Dispose();

            // teCaminho holds the full file-system path returned by ConstroiCaminhoFoto, which
            // DevolveFotoProposta later opens directly. byOperador is set to 0.
            var model = new tbViatura_Propostas_Conteudo_Model
            {
                inDocumento_Numero_Proposta = modelPr.inDocumento_Numero,
                teDocumento_Tipo = modelPr.teDocumento_Tipo,
                teCaminho = caminhoInterface,
                dhData_Criacao = DateTime.Now,
                byOperador = 0

            };
            // The row is inserted through a new default-constructed instance, so it goes to the
            // configured connection. The returned int is whatever the DAL's AdicionaRegisto gives.
            return new tbViatura_Propostas_Conteudo_Logic().AdicionaRegisto(model, out saiMensagem);
        }

        /// <summary>
        /// Returns the full path for the next photo in &lt;dossiers&gt;\Propostas\&lt;proposta&gt;,
        /// creating that folder when it is missing. Names take the form
        /// "&lt;proposta&gt;_&lt;counter&gt;&lt;tipo&gt;", with a timestamp name as fallback.
        /// </summary>
        private string ConstroiCaminhoFoto(int proposta, string tipoProposta, string tipo, out string saiMensagem)
        {
            // Normalises the extension, so that "jpg" and ".jpg" both become ".jpg".
            if (!string.IsNullOrEmpty(tipo) && !tipo.StartsWith(".")) tipo = "." + tipo;
            var caminhoFicheiro = "";
            var caminhoDossiers = "";
            // First() throws when no such setting exists, and the caller turns that into its
            // configuration error message.
            var caminhoGeral = new tbGlobais_Logic().DevolveRegistos("Viaturas;Dossiers;Pasta").First().teValor;
            caminhoDossiers = caminhoGeral;

            caminhoDossiers = caminhoDossiers + $"\\{"Propostas"}\\{proposta}";

            System.IO.DirectoryInfo di = new DirectoryInfo(caminhoDossiers);

            if (!di.Exists)
            {
                // DirectoryInfo.Create also makes any missing parent folders, so a proposal's
                // folder appears on its first upload.
                di.Create();
            }

            caminhoFicheiro = di.FullName;

            // Picks the last file, skipping Thumbs files. Files are ordered by name length first
            // and then by name, so "proposta_10" comes after "proposta_9".
            var maxfoto = (from x in di.GetFiles().Where(x => !x.FullName.Contains("Thumbs"))
                           orderby Path.GetFileNameWithoutExtension(x.Name).Length descending, x.FullName descending
                           select x).FirstOrDefault();

            if (maxfoto != null)
            {
                var ficheiro = Path.GetFileName(maxfoto.FullName);

                // Keeps only the text before the first dot, so "123_05.jpg" gives "123_05".
                var somenteNomeFoto = ficheiro.Split('.').GetValue(0);


                var nomeFicheiro = somenteNomeFoto.ToString();
                // Removes "<proposta>_" from the name; for proposal 123, "123_05" becomes "05".
                var novo = Regex.Replace(nomeFicheiro, proposta + "_", "");
                var contador = 0;
                // contador stays 0 when the remainder is not a plain integer, for example a
                // timestamp name with its "_NN" suffix, and that sends control to the timestamp
                // branch below.
                int.TryParse(novo, out contador);

                string pastaFoto;

                if (contador != 0)
                {
                    // Adds one and pads to two digits below 10: "05" becomes "06", "09" becomes
                    // "10", and "12" becomes "13".
                    if (int.Parse(novo) + 1 < 10)
                    {
                        novo = "0" + ((int.Parse(novo) + 1)).ToString();
                    }
                    else
                        novo = ((int.Parse(novo) + 1)).ToString();
                }
                else
                {
                    // Fallback name: the current time to the millisecond, then "_" and a random
                    // number from 0 to 99. These names are longer than counter names, so once one
                    // exists the ordering above picks it and later photos also get timestamp
                    // names.
                    var rand = new Random();
                    var loNum = rand.Next(0, 100);
                    novo = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + loNum;
                }

                // Keeps the path up to the first occurrence of "<proposta>_", meaning the folder
                // plus its trailing separator, so the new file lands beside the one that was
                // found.
                pastaFoto = maxfoto.FullName.Substring(0, maxfoto.FullName.IndexOf(proposta + "_"));

                saiMensagem = "OK";
                // tipo is appended as is; it already carries its leading dot at this point.
                caminhoFicheiro = pastaFoto + proposta + "_" + novo + tipo;
            }
            else
            {
                saiMensagem = "OK";
                // An empty folder, or one holding only Thumbs files, starts the sequence at
                // "<proposta>_01".
                caminhoFicheiro = di.FullName + "\\" + proposta + "_" + "01" + tipo;
            }

            return caminhoFicheiro;
        }

        public Stream DevolveFotoProposta(int inRegisto, int inDocumento_Numero_Proposta, string teDocumento_Tipo)
        {
            // step records how far the method got, so the logged and rethrown message says where
            // the failure happened.
            var step = "begin";
            try
            {
                var lista = new tbViatura_Propostas_Conteudo_Logic().DevolveRegistos(inRegisto, inDocumento_Numero_Proposta, teDocumento_Tipo);

                if (lista == null || !lista.Any())
                {
                    throw new Exception("O id indicado(" + inRegisto + ") não existe na tabela tbViaturas_Propostas_Conteudo.");
                }
                step = "read file from file system";
                var caminhoFoto = lista.First().teCaminho;

                // Returns an open read stream on the stored path; the caller owns it and must
                // dispose it.
                var fileStreamResult = System.IO.File.OpenRead(caminhoFoto);
                step = "returning";
                return fileStreamResult;
            }
            catch (Exception e)
            {
                var msgException = "Excepção no DownloadFoto @step: " + step + "; InnerException: " + e.Message;
                if (e.InnerException != null) msgException += "; InnerInnerException: " + e.InnerException.Message;

                // Every failure, a missing row included, is logged through Auxiliar_Logic under
                // "Receção Ativa". It is then rethrown with the original exception as the inner
                // exception.
                new Auxiliar_Logic().AdicionaErro("Receção Ativa", msgException, e.Message);

                throw new Exception(msgException, e);
            }
        }
    }
}
