/*
 * Reads and writes tbGaveta_Movimentos rows. Both public searches go through the private Devolve,
 * which binds one parameter set for the SQL file: DevolveRegistos fixes the register at 0, while
 * DevolveUltimoMovimento clears every filter but branch, register and operator. Inserts take their
 * code from the caller, and GetMaxInCodigo can supply it as the highest code plus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbGaveta_Movimentos_Dal
    {
        private readonly string con;

        public tbGaveta_Movimentos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, an empty type, number 0, branch 0, operator 0 and null dates filter nothing.
        /// </summary>
        public List<tbGaveta_Movimentos_Model> DevolveRegistos(int inCodigo, string teDocumento_Tipo, int inDocumento_Numero, int inFilial, DateTime? dhData, int byOperador, DateTime? dhDataInicio, DateTime? dhDataFim, string ficheiroSql)
        {
            // The register filter is not exposed here, so 0 is passed for it.
            return Devolve(inCodigo, teDocumento_Tipo, inDocumento_Numero, inFilial, 0, dhData, byOperador, dhDataInicio, dhDataFim, ficheiroSql);
        }

        /// <summary>
        /// The latest movement (highest inCodigo) of the branch, cash register and operator; null when there is none.
        /// </summary>
        public tbGaveta_Movimentos_Model DevolveUltimoMovimento(int inFilial, int caixa, int operador, string ficheiroSql)
        {
            // LastOrDefault takes the final row of the list, so which movement counts as the
            // latest depends on the order the SQL file returns.
            return Devolve(0, "", 0, inFilial, caixa, null, operador, null, null, ficheiroSql).LastOrDefault();
        }

        private List<tbGaveta_Movimentos_Model> Devolve(int inCodigo, string teDocumento_Tipo, int inDocumento_Numero, int inFilial, int inCaixa, DateTime? dhData, int byOperador, DateTime? dhDataInicio, DateTime? dhDataFim, string ficheiroSql)
        {
            // The dates are sent as .Date, so their time is dropped: a value at 15:30 on some day
            // goes down as midnight of that day, and a null date stays null.
            return BaseDados.DevolveLista<tbGaveta_Movimentos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDocumento_Tipo", teDocumento_Tipo ?? ""), ("inDocumento_Numero", inDocumento_Numero),
                    ("inFilial", inFilial), ("inCaixa", inCaixa), ("dhData", dhData?.Date), ("byOperador", byOperador),
                    ("dhDataInicio", dhDataInicio?.Date), ("dhDataFim", dhDataFim?.Date)));
        }

        public bool AdicionaRegisto(tbGaveta_Movimentos_Model model, ref string saiMensagem)
        {
            // inCodigo is written from the model, not generated by the table.
            if (BaseDados.Escreve(con, "INSERT INTO tbGaveta_Movimentos (inCodigo, teDocumento_Tipo, inDocumento_Numero, inFilial, inCaixa, byOperador, dhData, " +
                "teDescricao, moValor, moSaldo) VALUES (@inCodigo, @teDocumento_Tipo, @inDocumento_Numero, @inFilial, @inCaixa, @byOperador, @dhData, " +
                "@teDescricao, @moValor, @moSaldo)", BaseDados.Parametros(model), out string erro))
                return true;
            // saiMensagem is ref and set only on failure; after success it keeps whatever the
            // caller put in it.
            saiMensagem = erro;
            return false;
        }

        public bool AlteraRegisto(tbGaveta_Movimentos_Model model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbGaveta_Movimentos SET teDocumento_Tipo = @teDocumento_Tipo, inDocumento_Numero = @inDocumento_Numero, " +
                "inFilial = @inFilial, inCaixa = @inCaixa, byOperador = @byOperador, dhData = @dhData, teDescricao = @teDescricao, moValor = @moValor, " +
                "moSaldo = @moSaldo WHERE inCodigo = @inCodigo", BaseDados.Parametros(model), out saiMensagem, "O movimento " + model.inCodigo + " não existe.");
        }

        /// <summary>
        /// The next free inCodigo (highest + 1).
        /// </summary>
        public int GetMaxInCodigo()
        {
            // On an empty table MAX gives null and COALESCE turns it into 0, so the result is 1;
            // with 41 as the highest code it is 42.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COALESCE(MAX(inCodigo), 0) + 1 FROM tbGaveta_Movimentos"));
        }
    }
}
