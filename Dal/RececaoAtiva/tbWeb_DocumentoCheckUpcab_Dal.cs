/*
 * Reads, adds and updates check-up document headers, which hold the plate, free text and repair
 * warnings for each document number and type. Reads use an SQL file and send a null type as an
 * empty string. Writes use inline SQL with parameters built from the model.
 */
using System.Collections.Generic;
using Model.RececaoAtiva;

namespace Dal.RececaoAtiva
{
    public class tbWeb_DocumentoCheckUpcab_Dal
    {
        private readonly string con;

        public tbWeb_DocumentoCheckUpcab_Dal(string con)
        {
            this.con = con;
        }

        public List<tbWeb_DocumentoCheckUpcab_Model> DevolveRegistos(int docNumero, string docTipo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbWeb_DocumentoCheckUpcab_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("docNumero", docNumero), ("docTipo", docTipo ?? "")));
        }

        public bool AdicionaRegisto(tbWeb_DocumentoCheckUpcab_Model modelo, out string saiMensagem)
        {
            // Writes both the creation and the change audit columns from the model, so the caller
            // fills all four.
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DocumentoCheckUpcab (DocNumero, DocTipo, Matricula, TextoLivre, AvisosReparacao, " +
                "UtilizadorCriacao, DataCriacao, UtilizadorAlteracao, DataAlteracao) VALUES (@DocNumero, @DocTipo, @Matricula, @TextoLivre, " +
                "@AvisosReparacao, @UtilizadorCriacao, @DataCriacao, @UtilizadorAlteracao, @DataAlteracao)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        /// <summary>
        /// Document number and type select the row here, so this update never changes them; the
        /// creation fields are left as stored.
        /// </summary>
        public bool AtualizaRegisto(tbWeb_DocumentoCheckUpcab_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbWeb_DocumentoCheckUpcab SET Matricula = @Matricula, TextoLivre = @TextoLivre, " +
                "AvisosReparacao = @AvisosReparacao, UtilizadorAlteracao = @UtilizadorAlteracao, DataAlteracao = @DataAlteracao " +
                "WHERE DocNumero = @DocNumero AND DocTipo = @DocTipo", BaseDados.Parametros(modelo), out saiMensagem, "Documento não encontrado");
        }
    }
}
