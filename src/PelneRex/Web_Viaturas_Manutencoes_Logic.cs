/*
 * Stores and serves vehicle maintenance records and their attached files, passing record reads and
 * writes to a data-access object. An attachment's bytes are written into a numbered folder per
 * maintenance, under a root folder read from the global settings. The file path is then saved as a
 * content record. Files are numbered from the highest existing name. A stored file is later opened
 * again by looking up that content record.
 */
using Dal.PelneRex;
using Model.PelneRex;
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
    public class Web_Viaturas_Manutencoes_Logic
    {
        /// <summary>
        /// Built by either constructor with the same connection string held in con, so every data
        /// call in this class uses that connection.
        /// </summary>
        Dal.PelneRex.Web_Viaturas_Manutencoes_Dal tbWebViaturasManutencoesDal;

        /// <summary>
        /// Resolved when the object is built, through HttpContext.Current, so creating this class
        /// needs a current HTTP request.
        /// </summary>
        readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/PelneRex/");
        string con = ""; 

        public Web_Viaturas_Manutencoes_Logic()
        {
            // With no connection given, the string comes from the configuration record
            // "Global_ConnectionGestoc".
            con = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebViaturasManutencoesDal = new Dal.PelneRex.Web_Viaturas_Manutencoes_Dal(con);
        }
        public Web_Viaturas_Manutencoes_Logic(string con)
        {
            this.con = con;
            tbWebViaturasManutencoesDal = new Dal.PelneRex.Web_Viaturas_Manutencoes_Dal(con);
        }
        public List<Web_Viaturas_Manutencoes_Model> DevolveRegistos(int inRegisto, string teMatricula, int? pagina, int? numeroRegistos, DateTime dataIni, DateTime dataFim, out int totalRegistos)
        {
            // The data layer receives the path of the SQL query file rather than the query text.
            string pathfile = pastaFicheirosSql + "tbWebViaturas_Manutencoes.sql";
            return tbWebViaturasManutencoesDal.DevolveRegistos(inRegisto, teMatricula, pagina, numeroRegistos, dataIni, dataFim, out totalRegistos, pathfile);
        }
        public int AdicionaRegisto(Web_Viaturas_Manutencoes_Model model, out string saiM)
        {
            return tbWebViaturasManutencoesDal.AdicionaRegisto(model, out saiM);
        }
        public bool AtualizaRegisto(Web_Viaturas_Manutencoes_Model model, out string saiM)
        {
            return tbWebViaturasManutencoesDal.AtualizaRegisto(model, out saiM);
        }
        /// <summary>
        /// Returns the id of the new content record. It throws if the maintenance id is not
        /// positive, if no path can be built, or if the content insert returns 0.
        /// </summary>
        public int AdicionaAnexosManutencao(Model.RotaMais.Anexos_Model anexo, string matricula,int mautencao,string designacao, out string saiMensagem)
        {
            if (mautencao <= 0)
                throw new ArgumentException("A Incidência têm que estar definida.");
            string PrefixoCaminhoFicheiro = "/Fotos/" + Guid.NewGuid().ToString() + "." + anexo.TipoFicheiro;
            string ficheiroServidor = System.Web.Hosting.HostingEnvironment.MapPath(PrefixoCaminhoFicheiro);
            string caminhoDestinoFicheiro = string.Empty;
            try
            {
                caminhoDestinoFicheiro = ConstroiCaminhoFotoSemDocumento(matricula,mautencao,anexo.TipoFicheiro,out saiMensagem);
            }
            catch (Exception err)
            {
                // The inner error's message is appended directly after the configuration hint, so
                // a failure to read the dossiers folder setting surfaces here.
                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Gestoc(Globais)" + err.Message);
            }

            

            // FileMode.Create overwrites a file already at the computed path.
            System.IO.FileStream fileStream = new System.IO.FileStream(caminhoDestinoFicheiro, FileMode.Create, FileAccess.Write);
            fileStream.Write(anexo.Bytes, 0, anexo.Bytes.Length);
            fileStream.Close();
            fileStream.Dispose();

            Web_Viaturas_Manutencoes_Conteudo_Model m = new Web_Viaturas_Manutencoes_Conteudo_Model()
            {
                inManutencao = mautencao,
                teDesignacao = designacao,
                teCaminho = caminhoDestinoFicheiro
            };

            // The content record stores the full destination path, which DevolveFotoManutencoes
            // later opens.
            int inRegisto = new Logic.PelneRex.Web_Viaturas_Manutencoes_Conteudo_Logic().AdicionaRegisto(m, out saiMensagem);
            if (inRegisto == 0)
            {
                throw new ArgumentException("Erro ao inserir o Conteudo - " + saiMensagem);
            }

            return inRegisto;
        }

        /// <summary>
        /// Builds the next free file name "{manutencao}_{id}{tipo}" inside
        /// "{dossiers}\Manutencao\{manutencao}", creating that folder if needed. For example, with
        /// 42_03.jpg present and tipo "jpg", the result is ...\Manutencao\42\42_04.jpg.
        /// </summary>
        private string ConstroiCaminhoFotoSemDocumento(string matricula,int manutencao, string tipo, out string saiMensagem)
        {
            // Normalises the extension, so "jpg" and ".jpg" both become ".jpg".
            if (!string.IsNullOrEmpty(tipo) && !tipo.StartsWith(".")) tipo = "." + tipo;
            string caminho = "";
            string globalCaminholocalDossiers = "";

            // An extension with characters not allowed in file names is rejected before any folder
            // is created.
            if (!string.IsNullOrEmpty(tipo) && tipo.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("O tipo de ficheiro indicado não é válido.");

            //Globais
            string globalCaminhoDossiers = new Logic.Zensazo.tbGlobais_Logic().DevolveRegistos("Viaturas;Dossiers;Pasta").First().teValor;
            globalCaminholocalDossiers = globalCaminhoDossiers;

            //Criação das pastas para os ficheiros
            globalCaminholocalDossiers += string.Format(@"\Manutencao\{0}", manutencao);
            // Files of different maintenances never share a folder, because the maintenance id is
            // the folder name.
            DirectoryInfo directory = new DirectoryInfo(globalCaminholocalDossiers);
            if (!directory.Exists)
            {
                directory.Create();
            }

            caminho = directory.FullName;

            //Filtrar a pasta onde vão ser colocados os ficheiros e determinar o id seguinte para enumerar o nome do ficheiro
            FileInfo ultimoFicheiro =
                    directory.GetFiles()
                    .Where(x => !x.FullName.Contains("Thumbs"))
                    .OrderByDescending(p => Path.GetFileNameWithoutExtension(p.Name).Length).ThenByDescending(p => p.FullName)
                    .FirstOrDefault();

            // The highest file is chosen by the length of its name without extension first, then
            // by full path descending, so 42_10 ranks above 42_09 where plain text order would
            // not.
            if (ultimoFicheiro != null)
            {
                string nomeFicheiro = Path.GetFileName(ultimoFicheiro.FullName);
                // Only the part before the first dot is used.
                object ficheiro = nomeFicheiro.Split('.').GetValue(0);
                string nomeTemporario = ficheiro.ToString();
                // Strips the "{manutencao}_" prefix to leave the numeric suffix, e.g. "42_09"
                // gives "09".
                string proximoId = Regex.Replace(nomeTemporario, manutencao.ToString() + "_", "");
                int valorTemporario = 0;
                int.TryParse(proximoId, out valorTemporario);
                // A suffix that is zero, not numeric or too large for int fails here and falls
                // back to a timestamp-based name.
                if (valorTemporario != 0)
                {
                    // Numbers below 10 are zero-padded to two digits, e.g. 09 becomes "10" and 03
                    // becomes "04".
                    if ((int.Parse(proximoId) + 1) < 10)
                    {
                        proximoId = "0" + (int.Parse(proximoId) + 1);
                    }
                    else
                    {
                        proximoId = (int.Parse(proximoId) + 1).ToString();
                    }
                }
                else
                {
                    // The timestamp to the millisecond plus a random 0–99 value gives a name that
                    // does not depend on the existing numbering.
                    Random rand = new Random();
                    int valorRandom = rand.Next(0, 100);
                    proximoId = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + valorRandom;
                }

                //obtem o caminho da partasem a substring
                int k = ultimoFicheiro.FullName.IndexOf(manutencao.ToString() + "_");

                // Keeps the path up to the first occurrence of "{manutencao}_", which is then
                // reused as the folder prefix.
                string cam = ultimoFicheiro.FullName.Substring(0, k);

                saiMensagem = "OK";
                // The type is appended as is; it already carries its leading dot at this point.
                caminho = cam + manutencao.ToString() + "_" + proximoId + tipo;
            }
            else
            {
                saiMensagem = "OK";
                // In an empty folder, numbering starts at 01.
                caminho = directory.FullName + "\\" + manutencao.ToString() + "_01" + tipo;
            }

            return caminho;
        }

        /// <summary>
        /// Returns an open FileStream for the first content record with the given id, and the
        /// caller is responsible for disposing it.
        /// </summary>
        public Stream DevolveFotoManutencoes(int inRegisto)
        {
            // Records the last stage reached, so the logged error message shows whether the lookup
            // or the file open failed.
            var step = "begin";
            try
            {
                List<Model.RotaMais.Web_Viaturas_Manutencoes_Conteudo_Model> list = new Web_Viaturas_Manutencoes_Conteudo_Logic().DevolveRegistos(inRegisto, 0);
                if (list == null || !list.Any())
                {
                    throw new Exception("O id indicado(" + inRegisto + ") não existe na tabela tbWeb_Manutencoes_Conteudo.");
                }
                step = "read file from file system";

                string caminhoFicheiro = list.First().teCaminho;
                

                FileStream fileStream = File.OpenRead(caminhoFicheiro);

                step = "returning";

                return fileStream;
            }
            catch (Exception err)
            {
                string m = "Excepção no DownloadFoto @step: " + step + "; InnerException: " + err.Message;
                if (err.InnerException != null) m += "; InnerInnerException: " + err.InnerException.Message;

                // The error is logged before being rethrown, with the original exception kept as
                // the inner exception.
                new Auxiliar_Logic().AdicionaErro("Receção Ativa", m, err.Message);

                throw new Exception(m, err);
            }

        }
    }
}
