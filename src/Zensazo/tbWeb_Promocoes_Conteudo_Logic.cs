/*
 * Promotion content records are read, added, updated and deleted through a data-access object, and
 * promotion photos are stored on a network share. AdicionaFotosPromocoes first looks up the
 * promotion through tbWeb_Promocoes_Logic. ConstroiCaminhoFoto then picks a numbered file name in
 * "<dossier folder>\Campanhas\<code>". The bytes are written to that file, and a content record
 * holding its full path is inserted.
 */
using Dal.Zensazo;
using Model.Zensazo;
using Model.RececaoAtiva;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;

namespace Logic.Zensazo
{
    public class tbWeb_Promocoes_Conteudo_Logic
    {
        private tbWeb_Promocoes_Conteudo_Dal tbPromcoesConteudosDal;
        /// <summary>
        /// As in the campaign-lines logic, this needs HttpContext.Current at construction time.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        string  con = "";
        public tbWeb_Promocoes_Conteudo_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbPromcoesConteudosDal = new tbWeb_Promocoes_Conteudo_Dal(con);
        }

        public tbWeb_Promocoes_Conteudo_Logic(string con)
        {
            this.con = con;
            tbPromcoesConteudosDal = new tbWeb_Promocoes_Conteudo_Dal(con);
        }
        
        public List<tbWeb_Promocoes_Conteudo_Model> DevolveRegistos(int inCodigo, int inPromocao)
        {
            string sql = pastaFicheirosSql + "tbWeb_Promocoes_Conteudo.sql";

            return tbPromcoesConteudosDal.DevolveRegistos(inCodigo, inPromocao, sql);
        }

        public int AdicionaRegisto(tbWeb_Promocoes_Conteudo_Model modelo, out string saiMensagem)
        {
            return tbPromcoesConteudosDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AtualizaRegisto(tbWeb_Promocoes_Conteudo_Model modelo, out string saiMensagem)
        {
            return tbPromcoesConteudosDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto (int inCodigo, int inPromocao, out string saiM)
        {
            return tbPromcoesConteudosDal.ApagaRegisto(inCodigo,inPromocao , out saiM);
        }
        /// <summary>
        /// At least one identifier must be positive. The lookup uses inCodigo when it is positive
        /// and inPromocao otherwise: for inCodigo 0 and inPromocao 12, promotion 12 is read. The
        /// new record's inPromocao is always the found promotion's inCodigo, not either argument.
        /// saiMensagem ends up holding whatever the final insert returns.
        /// </summary>
        public int AdicionaFotosPromocoes(Foto_Model foto, int inCodigo, int inPromocao, out string saiMensagem)
        {
            //inCodigo é o único elemento verdadeiramente úncio que identifica uma
            //promoção. Porém, para a atualização o inCodigo não está preenchido, sendo 
            //então inPromocao o elemento que recebe esta identidade.
            if (inCodigo <= 0 && inPromocao <= 0)
                throw new ArgumentException("Promocoes.inCodigo e Promocoes.inPromocao têm que estar definidos.");
            string caminhoRelativo = "/Fotos/" + Guid.NewGuid().ToString() + "." + foto.TipoFicheiro;
            string caminhoFisico = HostingEnvironment.MapPath(caminhoRelativo);
            List<tbWeb_Promocoes_Model> promocao;
            int registos;
            promocao = new tbWeb_Promocoes_Logic().DevolveRegistos(inCodigo > 0 ? inCodigo : inPromocao, DateTime.MinValue, DateTime.MinValue, null, null, out registos);

            // A lookup that returns null or an empty list stops the upload before any folder or
            // file is touched.
            if (promocao == null || !promocao.Any())
            {
                throw new ArgumentException("A promocao identificada não existe na base de dados.");
            }

            tbWeb_Promocoes_Model _promocao = promocao.First();
            List<tbWeb_Promocoes_Conteudo_Model> conteudos;
            conteudos = DevolveRegistos(inCodigo, inPromocao);
            string caminhoNaRede = string.Empty;
            // Any failure while building the path is rethrown as a plain Exception. This includes
            // having no "Viaturas;Dossiers;Pasta" setting, which makes First() throw. The original
            // message is appended, but the original exception is not attached as the inner
            // exception.
            try
            {
                caminhoNaRede = ConstroiCaminhoFoto(_promocao.inCodigo, _promocao.dhDataInicio,
                foto.TipoFicheiro,out saiMensagem);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao construir o caminho na rede para o documento, por favor verifique a configuração do caminho dos dossiers no Zensazo(Globais)" + ex.Message);
            }

          
            // FileMode.Create replaces an existing file of the same name.
            FileStream _FileStream =
           new FileStream(caminhoNaRede, FileMode.Create,
                                     FileAccess.Write);
            // Writes a block of bytes to this stream using data from
            // a byte array.
            _FileStream.Write(foto.Bytes, 0, foto.Bytes.Length);

            // close file stream
            _FileStream.Close();

            _FileStream.Dispose();


            tbWeb_Promocoes_Conteudo_Model _foto = new tbWeb_Promocoes_Conteudo_Model()
            {
                inPromocao = _promocao.inCodigo,
                teCaminho = caminhoNaRede
            };
            // A new instance built with the default constructor does the insert, so it uses the
            // configured connection rather than one given to this instance.
            return new tbWeb_Promocoes_Conteudo_Logic().AdicionaRegisto(_foto, out saiMensagem);
        }

        /// <summary>
        /// The folder is created if it is missing. The extension gets a leading dot when it lacks
        /// one, so "jpg" becomes ".jpg". An extension containing characters that are invalid in
        /// file names throws ArgumentException.
        /// </summary>
        private string ConstroiCaminhoFoto(int promocao, DateTime dt, string tipo, out string saiMensagem)
        {
            if (tipo != null && tipo.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("Tipo de ficheiro inválido.");
            if (!string.IsNullOrEmpty(tipo) && !tipo.StartsWith(".")) tipo = "." + tipo;

            string caminho = "";
            string caminhoServidor = "";

            string pastaDossiers = (new tbGlobais_Logic().DevolveRegistos("Viaturas;Dossiers;Pasta").First()).teValor;
            caminhoServidor = pastaDossiers;
            caminhoServidor += string.Format("\\Campanhas\\{0}", promocao);
            DirectoryInfo dInfo = new DirectoryInfo(caminhoServidor);


            if (!dInfo.Exists)
            {
                dInfo.Create();
            }
            caminho = dInfo.FullName;
            

            // Files whose path contains "Thumbs" are skipped. The rest are ordered by base-name
            // length and then by full path, both descending, so "12_10.jpg" comes before
            // "12_09.jpg".
            FileInfo file = dInfo.GetFiles()
            .Where(x=>!x.FullName.Contains("Thumbs"))
            .OrderByDescending(p => Path.GetFileNameWithoutExtension(p.Name).Length).ThenByDescending(p => p.FullName) //Orderd by name
            .FirstOrDefault();


            if (file != null)
            {
                string ultimoFicheiro = Path.GetFileName(file.FullName);
                // The text before the first dot has "<promocao>_" removed. For example,
                // "12_09.jpg" gives "12_09" and then "09", which parses as 9.
                var nomeSplit = ultimoFicheiro.Split('.').GetValue(0);
                string nomeFicheiroSalvaguarda = nomeSplit.ToString();
                string tmNomeFicheiroSalvaguarda = System.Text.RegularExpressions.Regex.Replace(nomeFicheiroSalvaguarda, promocao + "_", "");
                int contador;

                int.TryParse(tmNomeFicheiroSalvaguarda, out contador);

                // A non-numeric or zero remainder gives a timestamp name with a random suffix from
                // 0 to 99 instead of the next number.
                if (contador != 0)
                {
                    // Results below 10 are zero-padded: 3 becomes "04", while 9 becomes "10".
                    if (int.Parse(tmNomeFicheiroSalvaguarda) + 1 < 10)
                        tmNomeFicheiroSalvaguarda = "0" + (int.Parse(tmNomeFicheiroSalvaguarda) + 1).ToString();
                    else
                        tmNomeFicheiroSalvaguarda = (int.Parse(tmNomeFicheiroSalvaguarda) + 1).ToString();
                }
                else
                {
                    Random random = new Random();
                    int randomNumber = random.Next(0, 100);
                    tmNomeFicheiroSalvaguarda = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + randomNumber.ToString();
                }


                // This is the path up to the first "<promocao>_" in the chosen file's full path,
                // so it ends with the folder separator. If that text is absent, IndexOf returns -1
                // and Substring throws.
                string pastaDia = file.FullName.Substring(0, file.FullName.IndexOf( promocao + "_"));
                saiMensagem = "OK";
                caminho = pastaDia + promocao.ToString() + "_" + tmNomeFicheiroSalvaguarda + tipo;
            }
            else
            {
                saiMensagem = "OK";
                // An empty folder starts numbering at 01, giving for example
                // "...\Campanhas\12\12_01.jpg".
                caminho = (dInfo.FullName + "\\" + promocao.ToString() + "_01" + tipo);
            }

            return caminho;
        }
    }
}
