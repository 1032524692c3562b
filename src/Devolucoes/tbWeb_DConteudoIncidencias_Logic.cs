using Model.Devolucoes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using System.Text.RegularExpressions;

namespace Logic.Devolucoes
{
    /// <summary>
    /// Business layer for the content (photos) attached to return incidents: writes the files on
    /// the shared dossiers folder and keeps their records through the Dal.
    /// </summary>
    public class tbWeb_DConteudoIncidencias_Logic
    {
        /// <summary>
        /// The Dal is built with the connection string read from the "Global_ConnectionGestoc"
        /// configuration record when this class is instantiated, so every new instance reads the
        /// configuration again.
        /// </summary>
        private readonly Dal.Devolucoes.tbWeb_DConteudoIncidencias_Dal tbWebDConteudoIncidenciasDal = new Dal.Devolucoes.tbWeb_DConteudoIncidencias_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// Método que chama o Dal para devolver registos de acordo com os filtros passados por parametro
        /// </summary>
        /// <param name="id">ficheiro do id da tabela</param>
        public List<tbWeb_DConteudoIncidencias_Model> DevolveRegistos(int id, int incidencia,string guid)
        {
            // A zero id, zero incidencia or empty guid is passed through unchanged; how they act
            // as filters is decided by the Dal.
            return tbWebDConteudoIncidenciasDal.DevolveRegistos(id, incidencia, guid);
        }

        /// <summary>
        /// Método que chama o Dal para inserir um novo registo
        /// </summary>
        /// <param name="model">Model do novo registo</param>
        /// <param name="saiMensagem">Out param com a mensagem de erro de acordo com o resultado do Dal</param>
        /// <returns>Booleano com o resultado do Dal</returns>
        public bool NovoConteudo(tbWeb_DConteudoIncidencias_Model model, out string saiMensagem)
        {
            return tbWebDConteudoIncidenciasDal.NovoConteudo(model, out saiMensagem);
        }
        /// <summary>
        /// Método que chama o Dal para alterar os 
        /// dados de um conteudo
        /// </summary>
        /// <param name="model">model com os dados a alterar</param>
        /// <param name="saiMensagem">parametro out com a mensagem a devolver</param>
        /// <returns>devolve um booleano com o resultado do Dal</returns>
        public bool AlteraConteudo(tbWeb_DConteudoIncidencias_Model model, out string saiMensagem)
        {
            return tbWebDConteudoIncidenciasDal.AlteraConteudo(model, out saiMensagem);
        }

        /// <summary>
        /// Método que chama o Dal para apagar um registo de acordo com o id
        /// </summary>
        /// <param name="id">id do registo a apagar</param>
        /// <param name="saiMensagem">Out param com a mensagem de erro de acordo com o resultado do Dal</param>
        /// <returns>Booleano com o resultado do Dal</returns>
        public bool ApagaEstado(int id, out string saiMensagem)
        {
            return tbWebDConteudoIncidenciasDal.ApagaConteudo(id, out saiMensagem);
        }

        #region Template Incidencias
        /// <summary>
        /// Adiciona anexos já criados no Gestão Web para a tabela de documentos Anexos
        /// </summary>
        /// <param name="anexo">Model com os dados do anexo a ser inserido</param>
        /// <param name="incidencia">id da incidência</param>
        /// <param name="saiMensagem">Parametro de saida com mensagem de erro se existir</param>
        public bool AdicionaAnexos(tbWeb_DAnexos_Model anexo, int incidencia, string utilizador, int estado, string observacoes, out string saiMensagem)
        {
            // A zero or negative incident would produce a folder and file name without a valid
            // incident number, so it is rejected before anything is written.
            if (incidencia <= 0)
                throw new ArgumentException("A incidência têm que estar definido.");
            String imgUrl = "\\Fotos\\" + Guid.NewGuid().ToString() + "." + anexo.TipoFicheiro;
            String dir = HostingEnvironment.MapPath(imgUrl.Replace('\\', '/'));
            string caminhoImagem = string.Empty;
            //construir o caminho onde será guardado o documento
            try
            {
                // The file name depends on the files already in the incident folder, so this must
                // run before the write; an exception here is rethrown with a hint about the
                // configured dossiers folder.
                caminhoImagem = ConstroiCaminhoFotoSemDocumento(incidencia, anexo.TipoFicheiro, out saiMensagem);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Gestoc(Globais)" + ex.Message);
            }
            // FileMode.Create overwrites a file with the same name, so the numbering in the path
            // builder is what keeps earlier photos from being replaced.
            System.IO.FileStream objFs = new System.IO.FileStream(caminhoImagem, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            objFs.Write(anexo.Bytes, 0, anexo.Bytes.Length);
            objFs.Close();
            objFs.Dispose();

            // Creation and change fields start with the same user and time; the record stores the
            // full network path just written.
            var modelConteudoIncidencia = new tbWeb_DConteudoIncidencias_Model()
            {
                Incidencia = incidencia,
                Caminho = caminhoImagem,
                Observacoes = observacoes,
                Estado = estado,
                DataCriacao = DateTime.Now,
                UtilizadorCriacao = utilizador,
                DataAlteracao = DateTime.Now,
                UtilizadorAlteracao = utilizador
            };

            // The file is already on disk at this point, so a failed insert throws and leaves the
            // file in the folder without a record.
            bool valida = new tbWeb_DConteudoIncidencias_Logic().NovoConteudo(modelConteudoIncidencia, out saiMensagem);
            if (!valida)
            {
                throw new ArgumentException("Erro ao inserir o Conteudo - " + saiMensagem);
            }

            return valida;
        }

        /// <summary>
        /// Adiciona anexos já criados no Gestão Web para a tabela de documentos Anexos
        /// </summary>
        /// <param name="anexo">Model com os dados do anexo a ser inserido</param>
        /// <param name="incidencia">id da incidência</param>
        /// <param name="saiMensagem">Parametro de saida com mensagem de erro se existir</param>
        public bool AdicionaAnexosTemporarios(tbWeb_DAnexos_Model anexo, int incidencia, string utilizador,string guid,string observacoes, int estado, out string saiMensagem)
        {
            if (incidencia <= 0)
                throw new ArgumentException("A incidência têm que estar definido.");
            String imgUrl = "\\Fotos\\" + Guid.NewGuid().ToString() + "." + anexo.TipoFicheiro;
            String dir = HostingEnvironment.MapPath(imgUrl.Replace('\\', '/'));
            string caminhoImagem = string.Empty;
            //construir o caminho onde será guardado o documento
            try
            {
                // Temporary files go under a folder per guid and incident, to be moved later by
                // MoveTemporarios.
                caminhoImagem = ConstroiCaminhoFotoTemporaria(guid, incidencia, anexo.TipoFicheiro, out saiMensagem);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Gestoc(Globais)" + ex.Message);
            }
            System.IO.FileStream objFs = new System.IO.FileStream(caminhoImagem, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            objFs.Write(anexo.Bytes, 0, anexo.Bytes.Length);
            objFs.Close();
            objFs.Dispose();

            // GuidUnico is stored so MoveTemporarios can find these records by guid and rewrite
            // their paths.
            var modelConteudoIncidencia = new tbWeb_DConteudoIncidencias_Model()
            {
                Incidencia = incidencia,
                Caminho = caminhoImagem,
                Observacoes = observacoes,
                Estado = estado,
                DataCriacao = DateTime.Now,
                UtilizadorCriacao = utilizador,
                DataAlteracao = DateTime.Now,
                UtilizadorAlteracao = utilizador,
                GuidUnico = guid
            };

            bool valida = new tbWeb_DConteudoIncidencias_Logic().NovoConteudo(modelConteudoIncidencia, out saiMensagem);
            if (!valida)
            {
                throw new ArgumentException("Erro ao inserir o Conteudo - " + saiMensagem);
            }

            return valida;
        }

        /// <summary>
        /// Construção do caminho do documento a ser gravado indicando o seu nome
        /// </summary>
        private string ConstroiCaminhoFotoSemDocumento(int incidencia, string tipo, out string saiMensagem)
        {
            if (!string.IsNullOrEmpty(tipo) && !tipo.StartsWith(".")) tipo = "." + tipo;
            string caminho = "";
            string caminhoDocs = "";
            // The base folder comes from the global setting "Viaturas;Dossiers;Pasta"; First
            // throws if that setting has no record.
            var caminhoPath = new Zensazo.tbGlobais_Logic().DevolveRegistos("Viaturas;Dossiers;Pasta").First().teValor;
            caminhoDocs = caminhoPath;
            caminhoDocs += string.Format(@"\Devolucoes\Incidencia\{0}", incidencia);
            DirectoryInfo diDestino = new DirectoryInfo(caminhoDocs);
            if (!diDestino.Exists)
            {
                diDestino.Create();
            }

            caminho = diDestino.FullName;
            // The last file by name length, then by descending full name, is taken as the highest
            // number, ignoring Thumbs files, so "100" sorts after "99".
            FileInfo ultimoFicheiro = diDestino.GetFiles().Where(x => !x.FullName.Contains("Thumbs")).OrderByDescending(p => Path.GetFileNameWithoutExtension(p.Name).Length).ThenByDescending(p => p.FullName).FirstOrDefault();
            if (ultimoFicheiro != null)
            {
                string nomeFicheiro = Path.GetFileName(ultimoFicheiro.FullName);
                object nume = nomeFicheiro.Split('.').GetValue(0);
                string incidencText = nume.ToString();
                // Strips the "incidencia_" prefix to keep the counter, e.g. "57_03" for incident
                // 57 gives "03", and the next name is "57_04"; 9 becomes "10" with no leading
                // zero.
                string indice = Regex.Replace(incidencText, incidencia+"_", "");
                int indicee = 0;
                int.TryParse(indice, out indicee);
                // A counter that does not parse, or parses as zero, falls back to a timestamp plus
                // a random value 0 to 99 to keep the name distinct.
                if (indicee != 0)
                {
                    if ((int.Parse(indice) + 1) < 10)
                    {
                        indice = "0" + (int.Parse(indice) + 1).ToString();
                    }
                    else
                    {
                        indice = (int.Parse(indice) + 1).ToString();
                    }
                }
                else
                {
                    Random rnd = new Random();
                    int aleatorio = rnd.Next(0, 100);
                    indice = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + aleatorio.ToString();
                }
                // The folder part is cut where "incidencia_" first appears in the full path, so
                // the new file lands beside the existing one.
                string auxCaminho = ultimoFicheiro.FullName.Substring(0, ultimoFicheiro.FullName.IndexOf(incidencia + "_"));
                saiMensagem = "OK";
                caminho = auxCaminho + incidencia + "_" + indice + tipo;
            }
            else
            {
                saiMensagem = "OK";
                // An empty folder starts the sequence at "_01"; tipo already carries its leading
                // dot at this point.
                caminho = diDestino.FullName + "\\" + incidencia + "_01" + tipo;
            }
            // Rejects a built path that falls outside the incident folder, for example when the
            // extension carries directory parts.
            ValidaCaminhoDentroDe(diDestino.FullName, caminho);
            return caminho;
        }

        /// <summary>
        /// Construção do caminho do documento a ser gravado indicando o seu nome
        /// </summary>
        private string ConstroiCaminhoFotoTemporaria(string guidUnico, int incidencia, string tipo, out string saiMensagem)
        {
            if (!string.IsNullOrEmpty(tipo) && !tipo.StartsWith(".")) tipo = "." + tipo;
            string caminho = "";
            string caminhoDocs = "";
            var caminhoPath = new Zensazo.tbGlobais_Logic().DevolveRegistos("Viaturas;Dossiers;Pasta").First().teValor;
            caminhoDocs = caminhoPath;
            caminhoDocs += string.Format(@"\Devolucoes\IncidenciaTemporaria\{0}\{1}", guidUnico, incidencia);
            // Checked before the folder is created, because guidUnico comes from the caller and
            // could otherwise point outside the temporary root.
            ValidaCaminhoDentroDe(caminhoPath + @"\Devolucoes\IncidenciaTemporaria", caminhoDocs);
            DirectoryInfo diDestino = new DirectoryInfo(caminhoDocs);
            if (!diDestino.Exists)
            {
                diDestino.Create();
            }

            caminho = diDestino.FullName;
            FileInfo ultimoFicheiro = diDestino.GetFiles().Where(x => !x.FullName.Contains("Thumbs")).OrderByDescending(p => Path.GetFileNameWithoutExtension(p.Name).Length).ThenByDescending(p => p.FullName).FirstOrDefault();
            if (ultimoFicheiro != null)
            {
                string nomeFicheiro = Path.GetFileName(ultimoFicheiro.FullName);
                object nume = nomeFicheiro.Split('.').GetValue(0);
                string incidencText = nume.ToString();
                string indice = Regex.Replace(incidencText, incidencia + "_", "");
                int indicee = 0;
                int.TryParse(indice, out indicee);
                if (indicee != 0)
                {
                    if ((int.Parse(indice) + 1) < 10)
                    {
                        indice = "0" + (int.Parse(indice) + 1).ToString();
                    }
                    else
                    {
                        indice = (int.Parse(indice) + 1).ToString();
                    }
                }
                else
                {
                    Random rnd = new Random();
                    int aleatorio = rnd.Next(0, 100);
                    indice = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + aleatorio.ToString();
                }
                string auxCaminho = ultimoFicheiro.FullName.Substring(0, ultimoFicheiro.FullName.IndexOf(incidencia + "_"));
                saiMensagem = "OK";
                caminho = auxCaminho + incidencia + "_" + indice + tipo;
            }
            else
            {
                saiMensagem = "OK";
                caminho = diDestino.FullName + "\\" + incidencia + "_01" + tipo;
            }
            ValidaCaminhoDentroDe(diDestino.FullName, caminho);
            return caminho;
        }

        /// <summary>
        /// Confirma que o caminho indicado fica dentro da pasta base
        /// </summary>
        private static void ValidaCaminhoDentroDe(string pastaBase, string caminho)
        {
            // A trailing separator is added so that a sibling folder sharing the same prefix, such
            // as "Incidencia2" against "Incidencia", does not pass the prefix test; the comparison
            // ignores case as Windows paths do.
            string baseCompleta = Path.GetFullPath(pastaBase).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(caminho).StartsWith(baseCompleta, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("O caminho do documento não pertence à pasta de destino.");
        }

        /// <summary>
        /// Método para download adicional de documentos das incidencias para criação de conteudos
        /// </summary>
        /// <param name="id">id da incidencia</param>
        public System.IO.Stream DevolveAnexos(int id)
        {
            string step = "begin";
            try
            {
                // The id goes to the first filter of DevolveRegistos with no incident or guid, and
                // only the first record found is served.
                var listAnexos = new tbWeb_DConteudoIncidencias_Logic().DevolveRegistos(id, 0, string.Empty);
                if (listAnexos == null || !listAnexos.Any())
                {
                    throw new Exception("A incidencia indicada(" + id + ") não existe na tabela tbWeb_DConteudoIncidencias.");
                }
                step = "read file from file system";
                var filepath = listAnexos.First().Caminho;
                // The open stream is returned to the caller, who must dispose it to release the
                // file.
                System.IO.FileStream stream = System.IO.File.OpenRead(filepath);

                step = "returning";
                return stream;
            }
            catch (Exception e)
            {

                // Any failure is logged under "Receção Ativa" with the step reached and rethrown
                // with the original as the inner exception.
                var message = "Excepção no DownloadFoto @step: " + step + "; InnerException: " + e.Message;

                if (e.InnerException != null)
                    message += "; InnerInnerException: " + e.InnerException.Message;

                new Logic.Auxiliar_Logic().AdicionaErro("Receção Ativa", message, e.Message);
                throw new Exception(message, e);
            }
        }
        #endregion

        #region Mover Ficheiros
        /// <summary>
        /// Moves the temporary folder of one line (guid and linha) into the incident folder and
        /// repoints every record with that guid to the new location.
        /// </summary>
        public bool MoveTemporarios(int linha, int tipoIncidencia, string guidUnico, int incidencia, out string saiMensagem)
        {
            bool sucesso = true;
            var incLogic = new tbWeb_DConteudoIncidencias_Logic();
            saiMensagem = "";
            string caminhoOrigem = "";
            string auxCaminhoOrigem = "";
            auxCaminhoOrigem = new Zensazo.tbGlobais_Logic().DevolveRegistos("Viaturas;Dossiers;Pasta").First().teValor;
            caminhoOrigem = auxCaminhoOrigem;
            caminhoOrigem += string.Format(@"\Devolucoes\IncidenciaTemporaria\{0}\{1}", guidUnico, linha);
            // guidUnico and linha come from the caller, so the source is checked to stay under the
            // temporary root before anything is moved.
            ValidaCaminhoDentroDe(auxCaminhoOrigem + @"\Devolucoes\IncidenciaTemporaria", caminhoOrigem);

            string caminhoDestino = "";
            caminhoDestino = auxCaminhoOrigem;
            caminhoDestino += "\\Devolucoes\\Incidencia";
            DirectoryInfo diDestino = new DirectoryInfo(caminhoDestino);
            if (!diDestino.Exists)
            {
                diDestino.Create();
            }
            // Only the parent Incidencia folder is created; Directory.Move requires that the
            // incident folder itself does not exist yet, and it throws if it does.
            caminhoDestino += string.Format("\\{0}", incidencia);


            if (Directory.Exists(caminhoOrigem))
            {
                Directory.Move(caminhoOrigem, caminhoDestino);

                // Of the guid's records, only those in this line's folder were moved.
                var conteudosTemporarios = DevolveRegistos(0, 0, guidUnico).Where(x => Path.GetFullPath(x.Caminho).StartsWith(Path.GetFullPath(caminhoOrigem) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)).ToList();

                foreach (var conteudo in conteudosTemporarios)
                {
                    // The new path keeps the part after the old folder, e.g.
                    // "...\\guid\\1\\57_01.jpg" becomes the destination plus "\\57_01.jpg".
                    var temp = conteudo.Caminho.Remove(0, caminhoOrigem.Length);
                    conteudo.Caminho = caminhoDestino + "\\" + temp;
                    conteudo.Observacoes = conteudo.Observacoes;
                    conteudo.Incidencia = incidencia;
                    var valNovoConteudo = this.AlteraConteudo(conteudo, out string mensagemConteudo);

                    // A failed update is counted but does not stop the loop; the folder is already
                    // moved whatever the result.
                    if (!valNovoConteudo)
                        sucesso = false;
                }

                return sucesso;
            }
            else
            {
                // With no temporary folder for this line nothing is moved and false is returned
                // with an empty message.
                return false;
            }

        }
        #endregion

    }
}
