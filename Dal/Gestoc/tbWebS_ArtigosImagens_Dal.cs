/*
 * Keeps the image paths of each article, keyed by the article and an order number. It reads the
 * images of one article or of all articles, checks whether an article has any, and adds or removes
 * a single image by article and order. The Selecao text is shared by both reads, so they return
 * the same columns.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebS_ArtigosImagens_Dal
    {
        private readonly string con;

        /// <summary>
        /// Ends with a space so that a WHERE or ORDER BY clause can be appended directly.
        /// </summary>
        private const string Selecao = "SELECT inArtigo, inOrdem, teCaminho, dhData, teUtilizador FROM tbWebS_ArtigosImagens ";

        public tbWebS_ArtigosImagens_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The article's images in their order.
        /// </summary>
        public List<tbWebS_ArtigosImagens_Model> DevolveRegisto(int inArtigo)
        {
            return BaseDados.DevolveLista<tbWebS_ArtigosImagens_Model>(con, Selecao + "WHERE inArtigo = @inArtigo ORDER BY inOrdem",
                BaseDados.Parametros(("inArtigo", inArtigo)));
        }

        /// <summary>
        /// Counts rows instead of reading them. A count of 3 gives true and a count of 0 gives
        /// false.
        /// </summary>
        public bool ExisteRegisto(int inArtigo)
        {
            return System.Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbWebS_ArtigosImagens WHERE inArtigo = @inArtigo",
                BaseDados.Parametros(("inArtigo", inArtigo)))) > 0;
        }

        public List<tbWebS_ArtigosImagens_Model> DevolveRegistos()
        {
            // Every image of every article, grouped by article and then by order within each
            // article.
            return BaseDados.DevolveLista<tbWebS_ArtigosImagens_Model>(con, Selecao + "ORDER BY inArtigo, inOrdem");
        }

        /// <summary>
        /// An order already taken by the article is refused with the database's message.
        /// </summary>
        public bool AdicionaRegisto(tbWebS_ArtigosImagens_Model model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbWebS_ArtigosImagens (inArtigo, inOrdem, teCaminho, dhData, teUtilizador) " +
                "VALUES (@inArtigo, @inOrdem, @teCaminho, @dhData, @teUtilizador)", BaseDados.Parametros(model), out saiMensagem);
        }

        /// <summary>
        /// Removes one image only. The extra text given to Escreve names the article and order that
        /// were sought; for example, order 2 of article 15 gives 'A imagem 2 do artigo 15 não
        /// existe.'
        /// </summary>
        public bool ApagaRegisto(int inArtigo, int inOrdem, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWebS_ArtigosImagens WHERE inArtigo = @inArtigo AND inOrdem = @inOrdem",
                BaseDados.Parametros(("inArtigo", inArtigo), ("inOrdem", inOrdem)), out saiMensagem,
                "A imagem " + inOrdem + " do artigo " + inArtigo + " não existe.");
        }
    }
}
