/*
 * Reads occupations from a SQL file by code, and updates the description and productive flag of
 * one occupation by inCodigo.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbTempos_Ocupacoes_Dal
    {
        private readonly string con;

        public tbTempos_Ocupacoes_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 brings every occupation.
        /// </summary>
        public List<tbTempos_Ocupacoes_Model> DevolveRegistos(int inCodigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbTempos_Ocupacoes_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inCodigo", inCodigo)));
        }

        public bool AlteraRegisto(tbTempos_Ocupacoes_Model modelo, out string saiMensagem)
        {
            // inCodigo only selects the row; a model whose code matches nothing yields the text 'A
            // ocupação 9 não existe.' for code 9.
            return BaseDados.Escreve(con, "UPDATE tbTempos_Ocupacoes SET teDescricao = @teDescricao, loProdutiva = @loProdutiva WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo), out saiMensagem, "A ocupação " + modelo.inCodigo + " não existe.");
        }
    }
}
