/*
 * Reads and inserts financial document lines in tbFinanceiros_Linhas. The insert writes inCodigo
 * from the model rather than having the database assign it, so a caller that needs a fresh code
 * takes it from GetMaxInCodigo before calling AdicionaRegisto. The read runs a caller-named SQL
 * file with four filters.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbFinanceiros_Linhas_Dal
    {
        private readonly string con;

        public tbFinanceiros_Linhas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, line 0, an empty header type and header number 0 filter nothing.
        /// </summary>
        public List<tbFinanceiros_Linhas_Model> DevolveRegistos(int inCodigo, int inLinha, string teCabecalho_Tipo, int inCabecalho_Numero, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbFinanceiros_Linhas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inLinha", inLinha), ("teCabecalho_Tipo", teCabecalho_Tipo ?? ""), ("inCabecalho_Numero", inCabecalho_Numero)));
        }

        public bool AdicionaRegisto(tbFinanceiros_Linhas_Model model, out string saiMensagem)
        {
            // All thirty-one columns are listed explicitly, inCodigo included, and each @ name
            // must match a parameter that Parametros(model) produces. No not-found text is passed
            // to Escreve here.
            return BaseDados.Escreve(con, "INSERT INTO tbFinanceiros_Linhas (inCodigo, inLinha, teCabecalho_Tipo, inCabecalho_Numero, dhCabecalho_Data, teDocumento_Tipo, " +
                "inDocumento_Numero, dhDocumento_Emissao, dhDocumento_Vencimento, byDocumento_Condicao_Pagamento, teEntidade_Tipo, inEntidade_Numero, " +
                "teEntidade_Nome, teDescricao, inRubrica, inFuncionario_Numero, teTelefone, teViatura, moPagar, moReceber, nuIva_Taxa, moReceber_Iva_Valor, " +
                "moReceber_Liquido, moPagar_Iva_Valor, moPagar_Liquido, byOperador, loContrapartida, loImpressao, byFilial, inExportacao, inCentro_Custo) " +
                "VALUES (@inCodigo, @inLinha, @teCabecalho_Tipo, @inCabecalho_Numero, @dhCabecalho_Data, @teDocumento_Tipo, @inDocumento_Numero, " +
                "@dhDocumento_Emissao, @dhDocumento_Vencimento, @byDocumento_Condicao_Pagamento, @teEntidade_Tipo, @inEntidade_Numero, @teEntidade_Nome, " +
                "@teDescricao, @inRubrica, @inFuncionario_Numero, @teTelefone, @teViatura, @moPagar, @moReceber, @nuIva_Taxa, @moReceber_Iva_Valor, " +
                "@moReceber_Liquido, @moPagar_Iva_Valor, @moPagar_Liquido, @byOperador, @loContrapartida, @loImpressao, @byFilial, @inExportacao, @inCentro_Custo)",
                BaseDados.Parametros(model), out saiMensagem);
        }

        /// <summary>
        /// The next free inCodigo (highest + 1).
        /// </summary>
        public int GetMaxInCodigo()
        {
            // COALESCE turns the MAX of an empty table into 0, so the first code is 1; with a
            // highest code of 41 the result is 42. Convert.ToInt32 turns the scalar the query
            // returns into an int.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COALESCE(MAX(inCodigo), 0) + 1 FROM tbFinanceiros_Linhas"));
        }
    }
}
