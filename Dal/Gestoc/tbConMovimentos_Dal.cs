/*
 * Reads, inserts and deletes tbConMovimentos rows. The reader runs a caller-supplied SQL file with
 * four filters. The insert names its columns explicitly and takes each value from the model
 * property of the same name. The delete addresses one movement by type and number. Writes report
 * failure through a false result and saiMensagem.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Gestoc
{
    public class tbConMovimentos_Dal
    {
        private readonly string con;

        public tbConMovimentos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Empty types and numbers 0 filter nothing.
        /// </summary>
        public List<tbConMovimentos_Model> DevolveRegistos(string teMovTipo, int inMovNumero, int inDocNumero, string teDocTipo, string ficheiroSql)
        {
            // The ?? "" turns null types into empty text so the SQL file's empty-means-no-filter
            // test still applies. The two numbers are ints and have no null case.
            return BaseDados.DevolveLista<tbConMovimentos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("teMovTipo", teMovTipo ?? ""), ("inMovNumero", inMovNumero), ("inDocNumero", inDocNumero), ("teDocTipo", teDocTipo ?? "")));
        }

        public bool AdicionaRegisto(tbConMovimentos_Model model, out string saiMensagem)
        {
            // Each @name must match a property of tbConMovimentos_Model that Parametros(model)
            // exposes, and the column and value lists must stay in the same order. Adding a column
            // means adding it to both lists at the same position. Unlike the delete, no message
            // for zero affected rows is passed.
            return BaseDados.Escreve(con, "INSERT INTO tbConMovimentos (teMovTipo, inMovNumero, teMovNumExterno, teDescricao, teConta, teConDescricao, teEntTipo, " +
                "inEntNumero, teEntNome, teComplementares, moDebito, moCredito, moSaldo, moNumerario, loEfectivo, dhDatEfectivacao, inAleDias, loReconciliado, " +
                "inDocReconciliacao, loDebitar, loCaixa, loBancos, loTransferencia, loTransferido, loPagamento, loDocumentado, loDevolvido, dhData, " +
                "dhData_Execucao, dhDatDocumento, dhDatMovimento, dhDatValor, teCabTipo, inCabNumero, teDocTipo, inDocNumero, teDevTipo, inDevNumero, " +
                "byOperador, byPerfil, loLetra, teLetTipo, inLetNumero, inViatura, byFuncionario, inCatDias, inCCNumero, teCCTipo, byFilial, " +
                "inDocDocumentacao, dhHora, teTransferencia_Tipo, inTransferencia_Numero, inExportacao, loInapto, inMoeda, nuCambio, nuCambio_Actual, " +
                "bySeccao, teSecDescricao, byRubrica, teRubDescricao, byGrupo, teGruDescricao) " +
                "VALUES (@teMovTipo, @inMovNumero, @teMovNumExterno, @teDescricao, @teConta, @teConDescricao, @teEntTipo, @inEntNumero, @teEntNome, " +
                "@teComplementares, @moDebito, @moCredito, @moSaldo, @moNumerario, @loEfectivo, @dhDatEfectivacao, @inAleDias, @loReconciliado, " +
                "@inDocReconciliacao, @loDebitar, @loCaixa, @loBancos, @loTransferencia, @loTransferido, @loPagamento, @loDocumentado, @loDevolvido, @dhData, " +
                "@dhData_Execucao, @dhDatDocumento, @dhDatMovimento, @dhDatValor, @teCabTipo, @inCabNumero, @teDocTipo, @inDocNumero, @teDevTipo, " +
                "@inDevNumero, @byOperador, @byPerfil, @loLetra, @teLetTipo, @inLetNumero, @inViatura, @byFuncionario, @inCatDias, @inCCNumero, @teCCTipo, " +
                "@byFilial, @inDocDocumentacao, @dhHora, @teTransferencia_Tipo, @inTransferencia_Numero, @inExportacao, @loInapto, @inMoeda, @nuCambio, " +
                "@nuCambio_Actual, @bySeccao, @teSecDescricao, @byRubrica, @teRubDescricao, @byGrupo, @teGruDescricao)", BaseDados.Parametros(model), out saiMensagem);
        }

        /// <summary>
        /// Deletes the movement named by teMovTipo and inMovNumero.
        /// </summary>
        public bool ApagaRegisto(tbConMovimentos_Model model, out string saiMensagem)
        {
            // Only the two key values are bound, not the whole model, so the model's other fields
            // play no part. The text built here names the movement for the case where no row
            // matches.
            return BaseDados.Escreve(con, "DELETE FROM tbConMovimentos WHERE teMovTipo = @teMovTipo AND inMovNumero = @inMovNumero",
                BaseDados.Parametros(("teMovTipo", model.teMovTipo), ("inMovNumero", model.inMovNumero)), out saiMensagem,
                "O movimento " + model.teMovTipo + " nº " + model.inMovNumero + " não existe.");
        }
    }
}
