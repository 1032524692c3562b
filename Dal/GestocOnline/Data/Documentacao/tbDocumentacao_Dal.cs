/*
 * Implements ItbDocumentacao_Dal against tbDocumentacao and adds each row's attachment type name
 * through a join. DevolveRegistosPorId reuses the list query, and the writes keep the creation and
 * change audit columns.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Data.Documentacao.Interfaces;
using Dal.ZensazoOnline.Model.Documentacao;

namespace Dal.GestocOnline.Data.Documentacao.Classes
{
    /// <summary>
    /// The table tbDocumentacao of the online portal: id 0 and an empty name list every row.
    /// </summary>
    public class tbDocumentacao_Dal : ItbDocumentacao_Dal
    {
        /// <summary>
        /// The LEFT JOIN keeps documents with no matching attachment type, whose nmTipoAnexo is
        /// null. The name goes into LIKE, so a % or _ in it acts as a wildcard. Rows come by Ordem,
        /// then Id.
        /// </summary>
        private const string Consulta = "SELECT t.*, a.Designacao AS nmTipoAnexo FROM tbDocumentacao t LEFT JOIN tbTipoAnexos a ON a.Id = t.IdTipoAnexo WHERE (@id = 0 OR t.Id = @id) AND (@nome = '' OR t.Designacao LIKE CONCAT('%', @nome, '%')) ORDER BY t.Ordem, t.Id";

        private readonly string con;

        public tbDocumentacao_Dal(string con)
        {
            this.con = con;
        }

        public List<tbDocumentacao_Model> DevolveRegistos(int id, string nome)
        {
            return BaseDados.DevolveLista<tbDocumentacao_Model>(con, Consulta, BaseDados.Parametros(("id", id), ("nome", nome ?? "")));
        }

        public tbDocumentacao_Model DevolveRegistosPorId(int id)
        {
            // Id 0 skips the query, which would otherwise list every row. An unknown id also
            // yields an empty model, never null.
            return id == 0 ? new tbDocumentacao_Model() : DevolveRegistos(id, "").FirstOrDefault() ?? new tbDocumentacao_Model();
        }

        public bool NovoRegisto(tbDocumentacao_Model registo, out string saiMensagem, out int saiId)
        {
            // The creating user fills both user columns and NOW() fills both dates, so a new row
            // looks unchanged since its creation.
            return BaseDados.EscreveNovo(con, "INSERT INTO tbDocumentacao (IdTipoAnexo, Ordem, Caminho, Designacao, Ativo, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao) " +
                "VALUES (@IdTipoAnexo, @Ordem, @Caminho, @Designacao, @Ativo, @UtilizadorCriacao, @UtilizadorCriacao, NOW(), NOW())", BaseDados.Parametros(registo), out saiId, out saiMensagem);
        }

        public bool AlteraRegisto(tbDocumentacao_Model registo, out string saiMensagem)
        {
            // The creation user and date are left as they were; only the change columns are
            // refreshed.
            return BaseDados.Escreve(con, "UPDATE tbDocumentacao SET IdTipoAnexo = @IdTipoAnexo, Ordem = @Ordem, Caminho = @Caminho, Designacao = @Designacao, Ativo = @Ativo, " +
                "UtilizadorAlteracao = @UtilizadorAlteracao, DataAlteracao = NOW() WHERE Id = @Id", BaseDados.Parametros(registo), out saiMensagem, "O registo " + registo.Id + " não existe.");
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbDocumentacao WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "O registo " + id + " não existe.");
        }
    }
}
