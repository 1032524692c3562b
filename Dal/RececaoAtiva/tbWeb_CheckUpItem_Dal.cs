/*
 * Reads, adds, changes and deletes check-up items, and reads a document's check-up lines, on the
 * connection string fixed at construction. Item reads take their SQL from a file. Line reads and
 * item writes use inline statements. GetValores packs one group's lines of a document into a
 * single query-string-like text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Model.RececaoAtiva;

namespace Dal.RececaoAtiva
{
    public class tbWeb_CheckUpItem_Dal
    {
        private readonly string con;

        public tbWeb_CheckUpItem_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 and IdGrupo 0 filter nothing.
        /// </summary>
        public List<tbWeb_CheckUpItem_Model> DevolveRegistos(int Id, int IdGrupo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbWeb_CheckUpItem_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("Id", Id), ("IdGrupo", IdGrupo)));
        }

        /// <summary>
        /// Returns every line of one document, ordered by item id, whatever group each item belongs
        /// to.
        /// </summary>
        public List<tbWeb_DocumentoCheckUpLin_Model> DevolveLinhas(string docTipo, int docNum)
        {
            return BaseDados.DevolveLista<tbWeb_DocumentoCheckUpLin_Model>(con,
                "SELECT * FROM tbWeb_DocumentoCheckUpLin WHERE DocTipo = @docTipo AND DocNumero = @docNum ORDER BY IdCheckUpItem",
                BaseDados.Parametros(("docTipo", docTipo), ("docNum", docNum)));
        }

        /// <summary>
        /// The new item's id, 0 when it fails.
        /// </summary>
        public int AdicionaRegisto(tbWeb_CheckUpItem_Model modelo, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_CheckUpItem (IdGrupo, Designacao, Ativo) VALUES (@IdGrupo, @Designacao, @Ativo)",
                BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        /// <summary>
        /// Rewrites the group, text and active flag of the row with the model's Id, so an item can
        /// move to another group.
        /// </summary>
        public bool AlteraRegisto(tbWeb_CheckUpItem_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbWeb_CheckUpItem SET IdGrupo = @IdGrupo, Designacao = @Designacao, Ativo = @Ativo WHERE Id = @Id",
                BaseDados.Parametros(modelo), out saiMensagem, "Item não encontrado");
        }

        /// <summary>
        /// saiMensagem is ref, so callers must assign it before the call. It is handed to Escreve
        /// as out, so its incoming value is always replaced.
        /// </summary>
        public bool ApagaRegisto(int Id, ref string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_CheckUpItem WHERE Id = @Id", BaseDados.Parametros(("Id", Id)), out saiMensagem, "Item não encontrado");
        }

        /// <summary>
        /// The document's values for the group's items, as "id=valor1:valor2" pairs joined by "&amp;".
        /// </summary>
        public string GetValores(int docNumero, string docTipo, int idGrupo)
        {
            // The inner join keeps only lines whose item exists in tbWeb_CheckUpItem and belongs
            // to idGrupo.
            var linhas = BaseDados.DevolveLista<tbWeb_DocumentoCheckUpLin_Model>(con,
                "SELECT l.* FROM tbWeb_DocumentoCheckUpLin l JOIN tbWeb_CheckUpItem i ON i.Id = l.IdCheckUpItem " +
                "WHERE l.DocNumero = @docNumero AND l.DocTipo = @docTipo AND i.IdGrupo = @idGrupo ORDER BY l.IdCheckUpItem",
                BaseDados.Parametros(("docNumero", docNumero), ("docTipo", docTipo), ("idGrupo", idGrupo)));
            // Only the values are URL-encoded, and that includes the colon between them. Item 5
            // with Valor1 "1" and Valor2 "a b" gives "5=1%3Aa+b", so readers must decode before
            // splitting on ':'. No lines give an empty string.
            return string.Join("&", linhas.Select(l => l.IdCheckUpItem + "=" + WebUtility.UrlEncode(l.Valor1 + ":" + l.Valor2)));
        }
    }
}
