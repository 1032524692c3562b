/*
 * Reads and writes the rows that place an article in a warehouse location, each row named by
 * article, warehouse and location together. Every statement goes through BaseDados with the
 * connection string given to the constructor, and the model supplies the parameters for the
 * insert, the update and the delete.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbArtigos_Arrumo_Dal
    {
        private readonly string con;

        public tbArtigos_Arrumo_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// This is the shared key clause, so the update, the delete and the lookup each name one
        /// row by all three parts at once.
        /// </summary>
        private const string Chave = " WHERE inArtigo = @inArtigo AND byArmazem = @byArmazem AND inLocalizacao = @inLocalizacao";

        public bool AdicionaRegisto(tbArtigos_Arrumo_Model model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbArtigos_Arrumo (inArtigo, byArmazem, inLocalizacao, loPrincipal, nuStock, dhData_Alteracao) " +
                "VALUES (@inArtigo, @byArmazem, @inLocalizacao, @loPrincipal, @nuStock, @dhData_Alteracao)", BaseDados.Parametros(model), out saiMensagem);
        }

        public bool AtualizaRegisto(tbArtigos_Arrumo_Model model, out string saiMensagem)
        {
            // Only the principal flag, the stock and the change date are rewritten; the three key
            // columns are matched, never changed.
            return BaseDados.Escreve(con, "UPDATE tbArtigos_Arrumo SET loPrincipal = @loPrincipal, nuStock = @nuStock, dhData_Alteracao = @dhData_Alteracao" + Chave,
                BaseDados.Parametros(model), out saiMensagem, "Arrumo inexistente");
        }

        public bool ApagaRegisto(tbArtigos_Arrumo_Model model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbArtigos_Arrumo" + Chave, BaseDados.Parametros(model), out saiMensagem, "Arrumo inexistente");
        }

        /// <summary>
        /// The article's place in that warehouse and location, or null.
        /// </summary>
        public tbArtigos_Arrumo_Model DevolveRegisto(int inArtigo, int byArmazem, int inLocalizacao)
        {
            // FirstOrDefault turns an empty result into the null the summary promises.
            return BaseDados.DevolveLista<tbArtigos_Arrumo_Model>(con, "SELECT * FROM tbArtigos_Arrumo" + Chave,
                BaseDados.Parametros(("inArtigo", inArtigo), ("byArmazem", byArmazem), ("inLocalizacao", inLocalizacao))).FirstOrDefault();
        }
    }
}
