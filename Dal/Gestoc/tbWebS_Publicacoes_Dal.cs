/*
 * Reads and updates publications, each with a description, a protocol number and a percentage.
 * Rows are found by inCodigo.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebS_Publicacoes_Dal
    {
        private readonly string con;

        /// <summary>
        /// Shared by both reads; the trailing space lets a WHERE clause follow.
        /// </summary>
        private const string Selecao = "SELECT inCodigo, teDescricao, inProtocolo, moPercentagem FROM tbWebS_Publicacoes ";

        public tbWebS_Publicacoes_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The publication, or null.
        /// </summary>
        public tbWebS_Publicacoes_Model DevolveRegisto(int id)
        {
            return BaseDados.DevolveLista<tbWebS_Publicacoes_Model>(con, Selecao + "WHERE inCodigo = @id", BaseDados.Parametros(("id", id))).FirstOrDefault();
        }

        /// <summary>
        /// Id 0 brings every publication.
        /// </summary>
        public List<tbWebS_Publicacoes_Model> DevolveRegistos(int id)
        {
            // For example, id 3 gives the rows with code 3, and id 0 gives all rows, sorted by
            // code.
            return BaseDados.DevolveLista<tbWebS_Publicacoes_Model>(con, Selecao + "WHERE (@id = 0 OR inCodigo = @id) ORDER BY inCodigo", BaseDados.Parametros(("id", id)));
        }

        public bool AtualizaRegisto(tbWebS_Publicacoes_Model model, out string saiMensagem)
        {
            // All three fields are written from the model, so a caller that changes one field must
            // pass the other two unchanged.
            return BaseDados.Escreve(con, "UPDATE tbWebS_Publicacoes SET teDescricao = @teDescricao, inProtocolo = @inProtocolo, moPercentagem = @moPercentagem WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(model), out saiMensagem, "A publicação " + model.inCodigo + " não existe.");
        }
    }
}
