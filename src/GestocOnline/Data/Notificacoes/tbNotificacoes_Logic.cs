/*
 * Manages notifications and their attached images, passing record operations straight to the
 * notifications data layer. Saving an image first checks that the notification exists. It then
 * builds the next numbered file name in that notification's folder under the dossier path from the
 * global settings, writes the bytes there and records the path through
 * tbNotificacoesImagens_Logic. Reading an attachment opens the stored path as a stream.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Dal.GestocOnline.Data.Notificacoes;
using Dal.GestocOnline.Model.Notificacoes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Hosting;
using Logic.Zensazo;
using Model.Zensazo;
using Model.RececaoAtiva;

namespace Logic.GestocOnline.Data.Notificacoes
{
    public class tbNotificacoes_Logic
    {
        private readonly tbNotificacoes_Dal tbNotificacoesDal;

        private string connectionString = "";

        public tbNotificacoes_Logic()
        {
            tbNotificacoesDal = new tbNotificacoes_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor);

            connectionString = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor;
        }

        public tbNotificacoes_Logic(string connectionStrings)
        {
            connectionString = connectionStrings;
            tbNotificacoesDal = new tbNotificacoes_Dal(connectionString);
        }

        public List<tbNotificacoes_Model> DevolveRegistos(int id, int pagina, int numeroRegistos, DateTime dataInicio, DateTime dataFim, out int totalRegistos)
        {
            return tbNotificacoesDal.DevolveRegistos(id, pagina, numeroRegistos, dataInicio, dataFim, out totalRegistos);
        }

        public List<tbNotificacoes_Model> DevolveRegistosParametro(string parametro, string pesquisa)
        {
            return tbNotificacoesDal.DevolveRegistosParametro(parametro, pesquisa);
        }

        public bool AlteraRegisto(tbNotificacoes_Model modelo, out string saiMensagem)
        {
            return tbNotificacoesDal.AlteraRegisto(modelo, out saiMensagem);
        }

        public int AdicionaRegisto(tbNotificacoes_Model modelo, out string saiMensagem)
        {
            return tbNotificacoesDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool RemoveRegisto(int id, out string saiMensagem)
        {
            return tbNotificacoesDal.RemoveRegisto(id, out saiMensagem);
        }

        public int GetMaxInId()
        {
            return tbNotificacoesDal.GetMaxInId();
        }

        
        public bool AdicionaImagensNotificacoes(Foto_Model foto, int idNotificacao, out string saiMensagem)
        {
            // Validation runs before any lookup or disk write. A zero or negative id, or a file
            // type containing characters not allowed in file names, throws ArgumentException,
            // while a null type passes.
            if (!(idNotificacao > 0)) throw new ArgumentException("Notificacao.Id têm que estar definido.");
            if (foto.TipoFicheiro != null && foto.TipoFicheiro.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("O tipo de ficheiro indicado não é válido.");

            var fileSpec = "\\Fotos\\" + Guid.NewGuid() + "." + foto.TipoFicheiro;
            var newFile = HostingEnvironment.MapPath(fileSpec.Replace('\\', '/'));

            // The lookup runs on a new instance built with the configured connection, so a
            // connection string given to this object's constructor is not used here.
            var logicNotificacoes = new tbNotificacoes_Logic();
            var notificacoesSel = logicNotificacoes.DevolveRegistosParametro("Id", idNotificacao.ToString()).FirstOrDefault();
            if (notificacoesSel == null)
            {
                throw new ArgumentException("A incidencia identificada não existe na base de dados.");
            }

            string caminhoFotoOrigem = string.Empty;
            // Any failure while building the path is rethrown with a hint about the dossier path
            // setting, followed by the original message.
            try
            {
                caminhoFotoOrigem = ConstroiCaminhoFoto(notificacoesSel.Id, notificacoesSel.Data, foto.TipoFicheiro, out saiMensagem);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Gestoc(Globais)" + ex.Message);
            }
            // FileMode.Create overwrites any file already at that path.
            var fs = new FileStream(caminhoFotoOrigem, FileMode.Create, FileAccess.Write);
            fs.Write(foto.Bytes, 0, foto.Bytes.Length);
            fs.Close();
            fs.Dispose();
            
            tbNotificacoesImagens_Model notImg = new tbNotificacoesImagens_Model
            {
                IdNotificacao = notificacoesSel.Id,
                Imagem = caminhoFotoOrigem,
            };
            // The image table's message replaces saiMensagem from the path step, and its result
            // becomes this method's result.
            return new tbNotificacoesImagens_Logic().AdicionaRegisto(notImg, out saiMensagem);
        }

        private string ConstroiCaminhoFoto(int incidencia, DateTime dt, string tipo, out string saiMensagem)
        {
            var construido = "";
            var caminhoPasta = "";
            // First throws if the global setting Viaturas;Dossiers;Pasta is missing. The
            // notification's folder is that path plus \Notificacoes\{id}, and it is created when
            // absent.
            var d = new tbGlobais_Logic().DevolveRegistos("Viaturas;Dossiers;Pasta").First().teValor;
            caminhoPasta = d;
            caminhoPasta += string.Format("\\Notificacoes\\{0}", incidencia);
            var di = new DirectoryInfo(caminhoPasta);
            if (!di.Exists)
            {
                di.Create();
            }
            construido = di.FullName;
            // Adds a leading dot when one is missing, so "jpg" becomes ".jpg".
            if (!string.IsNullOrEmpty(tipo) && !tipo.StartsWith(".")) tipo = "." + tipo;
            // Files whose path contains "Thumbs" are ignored. The latest file is the one with the
            // longest base name, then the highest full path, so for id 12 "12_10" beats "12_09"
            // and "12_100" beats "12_99".
            var lastFile = di.GetFiles().Where(x => !x.FullName.Contains("Thumbs")).OrderByDescending(p => Path.GetFileNameWithoutExtension(p.Name).Length).ThenByDescending(p => p.FullName).FirstOrDefault();
            if (lastFile != null)
            {
                var k = Path.GetFileName(lastFile.FullName);

                var lf = k.Split('.').GetValue(0);

                var lastFileString = lf.ToString();
                // Strips the "{id}_" prefix from the base name, so "12_07" becomes "07".
                var sb = Regex.Replace(lastFileString, incidencia.ToString() + "_", "");

               
                int convert = 0;
                int.TryParse(sb, out convert);
                // A nonzero numeric remainder is incremented and padded to two digits below 10, so
                // "07" gives "08" and "09" gives "10". Zero or a non-numeric remainder falls to
                // the timestamp branch.
                if (convert != 0)
                {
                    if (int.Parse(sb) + 1 < 10)
                    {
                        sb = "0" + (int.Parse(sb) + 1).ToString();
                    }
                    else
                    {
                        sb = (int.Parse(sb) + 1).ToString();
                    }
                }
                else
                {
                    Random rnd = new Random();
                    int aleatorio = rnd.Next(0, 100);
                    // The name is built from the current time to the millisecond plus a random
                    // number from 0 to 99.
                    sb = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + aleatorio.ToString();
                }



                // Keeps the full path up to the first "{id}_", normally the notification folder
                // with its trailing backslash.
                var rest = lastFile.FullName.Substring(0, lastFile.FullName.IndexOf(incidencia.ToString() + "_"));
                saiMensagem = "OK";
                // The type is appended as is; it already carries its leading dot at this point.
                construido = rest + incidencia.ToString() + "_" + sb + tipo;
            }
            else
            {
                saiMensagem = "OK";
                // An empty folder starts numbering at 01, so id 12 with ".jpg" gives 12_01.jpg.
                construido = di.FullName + "\\" + incidencia.ToString() + "_01" + tipo;
            }
            return construido;
        }

        /// <summary>
        /// Opens the first image record found for id and idNotificacao, and the caller gets the
        /// open FileStream and must dispose it.
        /// </summary>
        public Stream DevolveAnexos(int id, int idNotificacao)
        {
            var step = "begin";
            try
            {
                var imagens = new tbNotificacoesImagens_Logic().DevolveRegistos(id, idNotificacao);
                if (imagens == null || !imagens.Any())
                {
                    // The catch below also catches this throw, so it reaches the caller wrapped
                    // with step "begin".
                    throw new Exception("A notificação indicada(" + id.ToString() + ") não existe na tabela.");
                }
                step = "read file from file system";
                var filePath = imagens.First().Imagem;



                FileStream fileStream = File.OpenRead(filePath);
                step = "returning";
                return fileStream;

            }
            catch (Exception ex)
            {
                // step records where the failure happened, the message adds the exception text and
                // its inner exception's text, and the original stays as InnerException.
                var s = "Excepção no DownloadFoto @step: " + step + "; InnerException: " + ex.Message;
                if (ex.InnerException != null) s += "; InnerInnerException: " + ex.InnerException.Message;
                throw new Exception(s, ex);
            }
        }

    }
}
