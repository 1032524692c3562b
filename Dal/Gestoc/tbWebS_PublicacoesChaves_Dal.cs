/*
 * Reads and changes the settings stored for each publication, where each row pairs a key name with
 * its value.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebS_PublicacoesChaves_Dal
    {
        private readonly string con;

        public tbWebS_PublicacoesChaves_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The publication's keys; an empty key name brings all of them.
        /// </summary>
        public List<tbWebS_PublicacoesChaves_Model> DevolveRegisto(int id, string chave)
        {
            // A null chave is sent as empty text, so it also lists every key of the publication.
            // Results are sorted by key name.
            return BaseDados.DevolveLista<tbWebS_PublicacoesChaves_Model>(con, "SELECT inPublicacao, teChave, teValor FROM tbWebS_PublicacoesChaves " +
                "WHERE inPublicacao = @id AND (@chave = '' OR teChave = @chave) ORDER BY teChave", BaseDados.Parametros(("id", id), ("chave", chave ?? "")));
        }

        /// <summary>
        /// Changes the value of the publication's key.
        /// </summary>
        public bool AtualizaRegisto(tbWebS_PublicacoesChaves_Model model, out string saiMensagem)
        {
            // Only teValor changes. The publication and the key name pick the row, and they cannot
            // be renamed here.
            return BaseDados.Escreve(con, "UPDATE tbWebS_PublicacoesChaves SET teValor = @teValor WHERE inPublicacao = @inPublicacao AND teChave = @teChave",
                BaseDados.Parametros(model), out saiMensagem, "A publicação " + model.inPublicacao + " não tem a chave " + model.teChave + ".");
        }
    }
}
