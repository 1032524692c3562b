/*
 * Turns two signature images, the document's and the responsible person's, into BMP files on a
 * white background in the configured image folder, then records their paths as a temporary
 * signature row for a document. Each image's bytes go to a temporary .png file, which is loaded,
 * drawn onto a same-sized canvas filled with white, saved as BMP and then deleted. The document
 * type and number form the file names, so the type is checked for file-name characters before
 * anything is written. Only the final BMP paths and the consent flag reach the data layer.
 */
using Model.Zensazo;
using System.Linq;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using System.Drawing;
using System.IO;

namespace Logic.Zensazo
{
    public class tbTemp_Assinaturas_Documentos_Logic
    {
        /// <summary>
        /// Set by either constructor and used only by the last call of CriaRegistoTemporario.
        /// </summary>
        private tbTemp_Assinaturas_Documentos_Dal tbAssinaturasDal;

        /// <summary>
        /// Takes the connection string from the configuration key Global_ConnectionZensazo; the
        /// overload below takes one directly.
        /// </summary>
        public tbTemp_Assinaturas_Documentos_Logic()
        {
            tbAssinaturasDal = new tbTemp_Assinaturas_Documentos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbTemp_Assinaturas_Documentos_Logic(string con)
        {
            tbAssinaturasDal = new tbTemp_Assinaturas_Documentos_Dal(con);
        }

        /// <summary>
        /// Returns false with a message when the type is rejected; otherwise the result and message
        /// come from the data layer.
        /// </summary>
        public bool CriaRegistoTemporario(int inDocumentoNumero, string teDocumentoTipo, byte[] teAssinatura, byte[] teAssinaturaResponsavel, bool autorizoTratamentoDados, out string saiMensagem)
        {
            string ficheiroAssinatura = "";
            string ficheiroAssinaturaFinal = "";

            // A null type counts as empty and passes; any character such as a path separator
            // fails, since the type goes into file names.
            if ((teDocumentoTipo ?? string.Empty).IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                saiMensagem = "Tipo de documento inválido!";
                return false;
            }

            tbGlobais_Logic tbGlobaisLogic = new tbGlobais_Logic();
            // The folder is concatenated directly with the file names, so the stored value needs
            // its own trailing separator.
            string caminho = tbGlobaisLogic.DevolveRegistos("Clientes;Edicao;Caminho_Imagem").FirstOrDefault().teValor;

            // For type "FT" and number 12 this gives temp_FT_12.png and FT_12.bmp inside caminho.
            ficheiroAssinatura = string.Format("{0}temp_{1}_{2}.png", caminho, teDocumentoTipo, inDocumentoNumero);
            ficheiroAssinaturaFinal = string.Format("{0}{1}_{2}.bmp", caminho, teDocumentoTipo, inDocumentoNumero);
            FileStream fs = new FileStream(ficheiroAssinatura, FileMode.Create, FileAccess.ReadWrite);
            fs.Write(teAssinatura, 0, teAssinatura.Length);
            fs.Close();
            File.WriteAllBytes(ficheiroAssinatura, teAssinatura);

            Color corFundo = Color.White;

            // A Bitmap loaded from a file keeps that file locked until it is disposed, so the
            // temporary file is deleted only after this block.
            using (Bitmap bmp = new Bitmap(ficheiroAssinatura))
            {
                var bitmap = new Bitmap(bmp);

                Bitmap newBitmap = new Bitmap(bmp.Width, bmp.Height);

                Rectangle rect = new Rectangle(Point.Empty, bmp.Size);

                using (var graph = Graphics.FromImage(newBitmap))
                {
                    // Filling with white first means transparent areas of the signature come out
                    // white in the saved image.
                    graph.Clear(corFundo);
                    // The rectangle matches the source size, so the image is copied pixel for
                    // pixel without scaling.
                    graph.DrawImageUnscaledAndClipped(bmp, rect);
                }

                newBitmap.Save(ficheiroAssinaturaFinal, System.Drawing.Imaging.ImageFormat.Bmp);
                bmp.Dispose();
            }

            FileInfo fileInfo = new FileInfo(ficheiroAssinatura);
            // Clearing the read-only attribute keeps Delete from failing on a read-only file.
            fileInfo.IsReadOnly = false;
            fileInfo.Delete();

            string ficheiroAssinaturaResponsavel = "";
            string ficheiroAssinaturaFinalResponsavel = "";
            // The Responsavel prefixes keep these files apart from the document signature's, e.g.
            // tempResponsavel_FT_12.png and Responsavel_FT_12.bmp.
            ficheiroAssinaturaResponsavel = string.Format("{0}tempResponsavel_{1}_{2}.png", caminho, teDocumentoTipo, inDocumentoNumero);
            ficheiroAssinaturaFinalResponsavel = string.Format("{0}Responsavel_{1}_{2}.bmp", caminho, teDocumentoTipo, inDocumentoNumero);
            FileStream fsResponsavel = new FileStream(ficheiroAssinaturaResponsavel, FileMode.Create, FileAccess.ReadWrite);
            fsResponsavel.Write(teAssinaturaResponsavel, 0, teAssinaturaResponsavel.Length);
            fsResponsavel.Close();
            File.WriteAllBytes(ficheiroAssinaturaResponsavel, teAssinaturaResponsavel);

            Color corFundoResponsavel = Color.White;

            using (Bitmap bmp = new Bitmap(ficheiroAssinaturaResponsavel))
            {
                var bitmap = new Bitmap(bmp);

                Bitmap newBitmap = new Bitmap(bmp.Width, bmp.Height);

                Rectangle rect = new Rectangle(Point.Empty, bmp.Size);

                using (var graph = Graphics.FromImage(newBitmap))
                {
                    graph.Clear(corFundoResponsavel);
                    graph.DrawImageUnscaledAndClipped(bmp, rect);
                }

                newBitmap.Save(ficheiroAssinaturaFinalResponsavel, System.Drawing.Imaging.ImageFormat.Bmp);
                bmp.Dispose();
            }

            FileInfo fileInfoResponsavel = new FileInfo(ficheiroAssinaturaResponsavel);
            fileInfoResponsavel.IsReadOnly = false;
            fileInfoResponsavel.Delete();

            // The data layer receives the BMP paths, not the image bytes.
            return tbAssinaturasDal.CriaRegistoTemporario(inDocumentoNumero, teDocumentoTipo, ficheiroAssinaturaFinal, ficheiroAssinaturaFinalResponsavel, autorizoTratamentoDados, out saiMensagem);
        }
    }
}
