/*
 * Handles fuel records for vehicles. Paged listing and inserts go straight to the Dal. Attachments
 * are written to disk in a folder for each record and then registered in a content table through
 * Web_Viaturas_Combustivel_Conteudo_Logic. AdicionaAnexosCombustivel gets the next file name from
 * ConstroiCaminhoFotoSemDocumento, writes the bytes there, stores that path and returns the new
 * content id, and DevolveFotoCombustivel later opens that stored path.
 */
using Model.Gestoc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Logic.Zensazo
{
    public class tbWebViaturas_Combustivel_Logic
    {
        private Dal.Gestoc.tbWebViaturas_Combustivel_Dal tbWebViaturasCombustivelDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private string con = "";

        public tbWebViaturas_Combustivel_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbWebViaturasCombustivelDal = new Dal.Gestoc.tbWebViaturas_Combustivel_Dal(con);
        }

        public tbWebViaturas_Combustivel_Logic(string con)
        {
            this.con = con;
            tbWebViaturasCombustivelDal = new Dal.Gestoc.tbWebViaturas_Combustivel_Dal(con);
        }

        /// <summary>
        /// The out value here is a total record count, not the page count returned by the sibling
        /// classes.
        /// </summary>
        public List<tbWebViaturas_Combustivel_Model> DevolveRegistos(int Id, string teMatricula, int byOperador, int? pagina, int? numeroRegistos, DateTime dataIni, DateTime dataFim, out int totalRegistos)
        {
            string ficheiroSql = pastaFicheirosSql + "tbWebViaturas_Combustivel.sql";
            return tbWebViaturasCombustivelDal.DevolveRegistos(Id, teMatricula, byOperador, pagina, numeroRegistos, dataIni, dataFim, out totalRegistos, ficheiroSql);
        }

        public int AdicionaRegisto(tbWebViaturas_Combustivel_Model model, out string saiMensagem)
        {
            return tbWebViaturasCombustivelDal.AdicionaRegisto(model, out saiMensagem);
        }

        public int AdicionaAnexosCombustivel(Model.RotaMais.Anexos_Model anexo, string matricula, int registoCombustivel, string designacao, out string saiMensagem)
        {
            // A zero or negative id is rejected before any disk work, because the id names the
            // target folder and file.
            if (registoCombustivel <= 0)
                throw new ArgumentException("O registo combustivel têm que estar definido.");

            string caminho = "/Fotos/" + Guid.NewGuid().ToString() + "." + anexo.TipoFicheiro;

            string ficheiroCaminho = System.Web.Hosting.HostingEnvironment.MapPath(caminho);
            string caminhoDefinitivoFTP = string.Empty;

            try
            {
                // Any failure while building the path is rethrown as a new exception with a
                // configuration hint. Only the original message text is appended to it.
                caminhoDefinitivoFTP = ConstroiCaminhoFotoSemDocumento(matricula, registoCombustivel, anexo.TipoFicheiro, out saiMensagem);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Gestoc(Globais)" + ex.Message);
            }

            System.IO.FileStream stream ;

            // FileMode.Create overwrites any file that already exists at the computed path.
            stream = new System.IO.FileStream(caminhoDefinitivoFTP, System.IO.FileMode.Create,
                         System.IO.FileAccess.Write);

            stream.Write(anexo.Bytes, 0, anexo.Bytes.Length);
            stream.Close();
            stream.Dispose();

            Model.RotaMais.Web_Viaturas_Combustivel_Conteudo_Model modelRegistoConteudo = new Model.RotaMais.Web_Viaturas_Combustivel_Conteudo_Model
            {
                inRegistoCombustivel = registoCombustivel,
                teDesignacao =  designacao,
                teCaminho = caminhoDefinitivoFTP
                
            };

            // The stored teCaminho is the absolute disk path, which DevolveFotoCombustivel later
            // opens directly.
            int registoConteudo = new Logic.PelneRex.Web_Viaturas_Combustivel_Conteudo_Logic().AdicionaRegisto(modelRegistoConteudo, out saiMensagem);

            // A content id of 0 is treated as a failed insert and raised together with the Dal's
            // message.
            if (registoConteudo == 0)
            {
                throw new ArgumentException("Erro ao inserir o Conteudo - " + saiMensagem);
            }
            return registoConteudo;
        }

        /// <summary>
        /// Returns the full path for the next attachment of a fuel record, named
        /// {registo}_{NN}{ext} inside {root}\Combustivel\{registo}, and creates the folder on first
        /// use. saiMensagem is set to OK on both return paths, so errors only surface as
        /// exceptions.
        /// </summary>
        private string ConstroiCaminhoFotoSemDocumento(string matricula, int registoCombustivel, string tipo, out string saiMensagem)
        {
            string caminhoFinal = "";
            string diretorio ="";
            // Normalises the extension so that jpg becomes .jpg; a null or empty type is left as
            // it is.
            if (!string.IsNullOrEmpty(tipo) && !tipo.StartsWith(".")) tipo = "." + tipo;

            // First throws if the lookup of the Viaturas;Dossiers;Pasta setting returns no rows.
            string pastaBase = new Zensazo.tbGlobais_Logic().DevolveRegistos("Viaturas;Dossiers;Pasta").First().teValor;

            diretorio = pastaBase;

            
            diretorio += $"\\Combustivel\\{registoCombustivel}";

            System.IO.DirectoryInfo mydir = new System.IO.DirectoryInfo(diretorio);

            if (!mydir.Exists)
            {
                // DirectoryInfo.Create also creates any missing parent folders.
                mydir.Create();
            }

            caminhoFinal = mydir.FullName;

            // Picks the last file by name length, then by full path in descending string order,
            // skipping Thumbs files. Two-digit zero padding keeps 01 to 99 in numeric order.
            System.IO.FileInfo lastFileAdded = mydir.GetFiles()
                                         .Where(x => !x.FullName.Contains("Thumbs"))
                                         .OrderByDescending(p => System.IO.Path.GetFileNameWithoutExtension(p.Name).Length).ThenByDescending(p => p.FullName)
                                         .FirstOrDefault();
            
            if (lastFileAdded != null)
            {

                string ficheiro = System.IO.Path.GetFileName(lastFileAdded.FullName);
                // Splits on '.', so only the part before the first dot is used.
                var filename = ficheiro.Split('.').GetValue(0);

                string filenameNotExtension = filename.ToString();
                // Strips the record prefix to leave the sequence: for record 42 with last file
                // 42_07.jpg, the name 42_07 becomes 07.
                string id = System.Text.RegularExpressions.Regex.Replace(filenameNotExtension, registoCombustivel + "_", "");

                int idConversion = 0;
                int.TryParse(id, out idConversion);

                // A sequence that does not parse, or that parses to 0 as in 42_00, takes the
                // timestamp branch.
                if (idConversion != 0)
                {
                    // Continuing the example, 07 gives 8, written as 08, and 09 gives 10, which
                    // needs no padding.
                    if (int.Parse(id) + 1 < 10)
                    {
                        id = "0" + (int.Parse(id) + 1).ToString();
                    }
                    else
                    {
                        id = (int.Parse(id) + 1).ToString();
                    }
                }
                else
                {
                    Random rnd2 = new Random();
                    int aleatorio = rnd2.Next(0, 100);
                    // The fallback name is the current time in yyyyMMddHHmmssfff format, followed
                    // by an underscore and a random number from 0 to 99.
                    id = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + aleatorio;
                }

                // The folder part is taken from the last file's full path, cut at the first
                // occurrence of the record prefix.
                string pastaDoc = lastFileAdded.FullName.Substring(0, lastFileAdded.FullName.IndexOf(registoCombustivel + "_"));

                saiMensagem = "OK";
                // tipo is appended directly after the number; it already carries its leading dot.
                caminhoFinal = pastaDoc + registoCombustivel + "_" + id + tipo;
              
            }
            else
            {
                saiMensagem = "OK";
                // An empty folder starts the sequence at 01, for example 42_01.jpg.
                caminhoFinal = mydir.FullName + @"\" + registoCombustivel + "_01" + tipo;
               
            }
            return caminhoFinal;
        }

        /// <summary>
        /// Opens the first stored file for a fuel record and returns the open stream, which the
        /// caller owns and must dispose.
        /// </summary>
        public System.IO.Stream DevolveFotoCombustivel(int inRegisto)
        {
            string step = "begin";
            try
            {
                List<Model.RotaMais.Web_Viaturas_Combustivel_Conteudo_Model> regCombustivelConteudo = new PelneRex.Web_Viaturas_Combustivel_Conteudo_Logic().DevolveRegistos(inRegisto, 0);

                if (regCombustivelConteudo == null || !regCombustivelConteudo.Any())
                {
                    // This throw sits inside the try, so it is also logged and wrapped by the
                    // catch below.
                    throw new Exception("O id indicado(" + inRegisto + ") não existe na tabela tbWeb_Combustivel_Conteudo.");
                }

                step = "read file from file system";
                string path = regCombustivelConteudo.First().teCaminho;

                System.IO.FileStream s = System.IO.File.OpenRead(path);
                step = "returning";
                return s;
            }
            catch (Exception ex)
            {
                string erro = "Excepção no DownloadFoto @step: " + step + "; InnerException: " + ex.Message;
                if (ex.InnerException != null)
                    erro += "; InnerInnerException: " + ex.InnerException.Message;

                // Logs the error under the Receção Ativa label before rethrowing, and keeps the
                // caught exception as the inner exception.
                new Auxiliar_Logic().AdicionaErro("Receção Ativa", erro, ex.Message);
                throw new Exception(erro, ex);
            }
        }
    }
}
