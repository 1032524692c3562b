/*
 * Manages the photo content rows attached to promotion campaigns. Record reads and writes go
 * straight to PromocoesConteudoDal, using either the configured Gestoc connection or one given by
 * the caller. AdicionaFotosPromocoes first confirms the campaign exists. It then asks
 * ConstroiCaminhoFoto for a numbered file path under a configured folder, writes the photo bytes
 * there, and stores that path as a new content row. DevolveAnexos later finds such a row and opens
 * its stored path for reading.
 */
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Model.PortalOficinasV2;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using Dal.PortalOficinasV2;

namespace Logic.PortalOficinasV2
{



    public class PromocoesConteudoLogic
    {
        /// <summary>
        /// Resolved when the object is constructed through HttpContext.Current, so creating this
        /// class outside a web request throws before either constructor body runs.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        private PromocoesConteudoDal promocoesConteudoDal;
        string con = "";

        public PromocoesConteudoLogic()
        {
            // Reads the connection string from the Global_ConnectionGestoc configuration record.
            this.con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            this.promocoesConteudoDal = new PromocoesConteudoDal(con);
        }

        public PromocoesConteudoLogic(string con)
        {

            this.con = con;
            this.promocoesConteudoDal = new PromocoesConteudoDal(con);
        }

        public List<PromocoesConteudoModel> DevolveRegistos(int inCodigo, int inPromocao)
        {

            // The SQL text used by the DAL is loaded from this file in the mapped query folder.
            string PathQuery = pastaFicheirosSql + "tbWeb_Promocoes_Conteudo.sql";
            return promocoesConteudoDal.DevolveRegistos(inCodigo, inPromocao, PathQuery);
        }
        public int AdicionaRegisto(PromocoesConteudoModel modelo, out string saiMensagem)
        {
            return promocoesConteudoDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AtualizaRegisto(PromocoesConteudoModel modelo, out string saiMensagem)
        {
            return promocoesConteudoDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(int inCodigo, int inPromocao, out string saiM)
        {
            return promocoesConteudoDal.ApagaRegisto(inCodigo, inPromocao, out saiM);
        }


        public int AdicionaFotosPromocoes(AnexosModel foto, int inCodigo, int campanha, out string saiMensagem)
        {

            if (inCodigo <= 0 && campanha <= 0)
                throw new ArgumentException("Promocoes.inCodigo e Promocoes.inPromocao têm que estar definidos.");

            string caminhoFicheiro = @"\Fotos\" + Guid.NewGuid().ToString() + "." + foto.TipoFicheiro;

            string curFile = HostingEnvironment.MapPath(caminhoFicheiro.Replace('\\', '/'));

            // The campaign is looked up by inCodigo only, and a missing campaign stops the upload
            // before anything is written to disk.
            var promocaoModel = new PromocoesLogic().DevolveId(inCodigo);

            if (promocaoModel == null)
            {
                throw new ArgumentException("A campanha identificada não existe na base de dados.");
            }

            PromocoesModel promocao = promocaoModel;

            string caminho = String.Empty;

            try
            {
                // Any failure here, including an absent folder setting, is rethrown with a message
                // pointing at the dossier path configuration in the Gestoc globals.
                caminho = ConstroiCaminhoFoto(promocao.Id, promocao.DataInicio, foto.TipoFicheiro, out saiMensagem);

            }
            catch (Exception exCaminho)
            {
                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Gestoc(Globais)" + exCaminho.Message);
            }

            // FileMode.Create replaces any existing file at the computed path.
            FileStream streamFoto = new FileStream(caminho, FileMode.Create, FileAccess.Write);
            streamFoto.Write(foto.Bytes, 0, foto.Bytes.Length);
            streamFoto.Close();
            streamFoto.Dispose();




            // The row keeps only the campaign id and the full file path, which DevolveAnexos later
            // opens directly.
            var promoConteudo = new PromocoesConteudoModel
            {
                inPromocao = promocao.Id,
                teCaminho = caminho
            };

            // A new default-constructed instance is used, so the row goes through the configured
            // connection rather than this instance's con.
            return new PromocoesConteudoLogic().AdicionaRegisto(promoConteudo, out saiMensagem);

        }

        /// <summary>
        /// Builds the full path for the next photo of a campaign, as
        /// {folder}\Campanhas\{promocao}\{promocao}_{NN}{tipo}, creating the folder if needed;
        /// saiMensagem is set to OK on success.
        /// </summary>
        private string ConstroiCaminhoFoto(int promocao, DateTime dt, string tipo, out string saiMensagem)
        {
            string caminho = "";
            string caminhoPasta = "";
            string data = dt.ToString("dd-MM-yyyy_HH_mm")   ;

            var tbGlobaisLogic = new tbGlobais_Logic();

            var dadosProcessos = tbGlobaisLogic.DevolveRegistos("Viaturas;Dossiers;Pasta");
          
            
            // First() throws when the Viaturas;Dossiers;Pasta global has no rows.
            string pastaAnexosProcessos = dadosProcessos.First().teValor; 

            caminhoPasta = $"{pastaAnexosProcessos}";

            caminhoPasta = caminhoPasta + $"\\Campanhas\\{promocao}";

            DirectoryInfo dirInfo = new DirectoryInfo(caminhoPasta);

            if (!dirInfo.Exists)
            {
                dirInfo.Create();
            }

            caminho = dirInfo.FullName;
            // Normalises the extension, so "jpg" becomes ".jpg".
            if (!string.IsNullOrEmpty(tipo) && !tipo.StartsWith(".")) tipo = "." + tipo;
            // Takes the newest numbered file by ordering on base-name length and then full path,
            // both descending, skipping Thumbs files; for 7_02.jpg and 7_10.jpg the lengths tie
            // and 7_10.jpg wins.
            FileInfo ultimoFicheiroCriado = dirInfo.GetFiles().Where(x => !x.FullName.Contains("Thumbs")).OrderByDescending(p => Path.GetFileNameWithoutExtension(p.Name).Length).ThenByDescending(p => p.FullName).FirstOrDefault();

            if (ultimoFicheiroCriado != null)
            {


                string file = Path.GetFileName(ultimoFicheiroCriado.FullName);
                var nomeSemExtensao = file.Split('.').GetValue(0);
                string number = nomeSemExtensao.ToString();



                // Strips the "{promocao}_" prefix, so "7_10" leaves "10".
                string numberString = Regex.Replace(number, promocao.ToString() + "_", "");
                var teste = 0;
                int.TryParse(numberString, out teste);

                // A positive parsed number is incremented and padded to two digits, so "09"
                // becomes "10" and "01" becomes "02". Otherwise the suffix becomes a
                // yyyyMMddHHmmssfff timestamp plus "_" and a random 0–99 value.
                if (teste != 0)
                {

                    if (int.Parse(numberString) + 1 < 10)
                    {
                        numberString = "0" + (int.Parse(numberString) + 1).ToString();
                    }
                    else
                    {
                        numberString = (int.Parse(numberString) + 1).ToString();
                    }
                }
                else
                {
                    Random random = new Random();
                    int next = random.Next(0, 100);
                    numberString = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + next.ToString();

                }


                // Keeps everything in the last file's path before the first occurrence of
                // "{promocao}_" as the directory part.
                var caminhofich = ultimoFicheiroCriado.FullName.Substring(0, ultimoFicheiroCriado.FullName.IndexOf(promocao.ToString() + "_"));
                saiMensagem = "OK";
                caminho = caminhofich + promocao.ToString() + "_" + numberString + tipo;

            }

            else
            {
                saiMensagem = "OK";

                
                // Empty folder: numbering starts at {promocao}_01.
                caminho = dirInfo.FullName + "\\" + promocao.ToString() + "_01" + tipo;
            }
            return caminho;
        }


        #region DOWNLOADFILE

        /// <summary>
        /// Opens the file of the first content row matching the id and campaign. The returned
        /// FileStream stays open and must be disposed by the caller.
        /// </summary>
        public Stream DevolveAnexos(int id, int idCampanha)
        {
            // Records the last stage reached, so the wrapped exception shows where the failure
            // happened.
            string step = "begin";
            try
            {
                List<PromocoesConteudoModel> anexo = new PromocoesConteudoLogic().DevolveRegistos(id, idCampanha);

                if (anexo == null || !anexo.Any())
                {
                    throw new Exception($"A promocao indicada({id}) não existe na tabela.");
                }
                step = "read file from file system";
                var caminhoFicheiro = anexo.First().teCaminho;

                FileStream fileStream = File.OpenRead(caminhoFicheiro);
                step = "returning";

                return fileStream;
            }
            catch (Exception e)
            {
                // Combines the step, the error message and any inner message, and keeps the
                // original exception as InnerException.
                var msgException = "Excepção no DownloadFoto @step: " + step + "; InnerException: " + e.Message;
                if (e.InnerException != null)
                    msgException = msgException + "; InnerInnerException: " + e.InnerException.Message;
                throw new Exception(msgException, e);
            }
        }

        #endregion

    }
}
