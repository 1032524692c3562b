/*
 * Reads and writes a document's check-up lines: one row per document and check-up item, holding
 * two values plus creation and change audit fields. Reads take their SQL from a file. Adds, value
 * updates and removal by item use inline statements.
 */
using System.Collections.Generic;
using Model.RececaoAtiva;

namespace Dal.RececaoAtiva
{
    public class tbWeb_DocumentoCheckUpLin_Dal
    {
        private readonly string con;

        public tbWeb_DocumentoCheckUpLin_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// idCheckUpItem 0 gives every line of the document.
        /// </summary>
        public List<tbWeb_DocumentoCheckUpLin_Model> DevolveRegistos(int docNumero, string docTipo, int idCheckUpItem, string ficheiroSql)
        {
            // A null docTipo is sent as an empty string, so null and "" reach the query alike.
            return BaseDados.DevolveLista<tbWeb_DocumentoCheckUpLin_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("docNumero", docNumero), ("docTipo", docTipo ?? ""), ("idCheckUpItem", idCheckUpItem)));
        }

        public bool AdicionaRegisto(tbWeb_DocumentoCheckUpLin_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DocumentoCheckUpLin (DocNumero, DocTipo, IdCheckUpItem, Valor1, Valor2, " +
                "UtilizadorCriacao, DataCriacao, UtilizadorAlteracao, DataAlteracao) VALUES (@DocNumero, @DocTipo, @IdCheckUpItem, @Valor1, " +
                "@Valor2, @UtilizadorCriacao, @DataCriacao, @UtilizadorAlteracao, @DataAlteracao)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        /// <summary>
        /// The row is found by the line's Id. Only the two values and the change audit columns are
        /// written, so the creation fields keep their first values.
        /// </summary>
        public bool AtualizaRegisto(tbWeb_DocumentoCheckUpLin_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbWeb_DocumentoCheckUpLin SET Valor1 = @Valor1, Valor2 = @Valor2, " +
                "UtilizadorAlteracao = @UtilizadorAlteracao, DataAlteracao = @DataAlteracao WHERE Id = @Id",
                BaseDados.Parametros(modelo), out saiMensagem, "Linha não encontrada");
        }

        /// <summary>
        /// Removes that item's lines from every document at once, not from a single document.
        /// </summary>
        public bool ApagaRegisto_IdCheckUpItem(int idCheckUpItem, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DocumentoCheckUpLin WHERE IdCheckUpItem = @idCheckUpItem",
                BaseDados.Parametros(("idCheckUpItem", idCheckUpItem)), out saiMensagem);
        }
    }
}
