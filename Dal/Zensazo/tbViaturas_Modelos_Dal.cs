/*
 * Reads, adds, changes and deletes vehicle models, each tied to a brand by inMarca. Reads run an
 * SQL file with code, description and brand filters plus paging. Writes go by inCodigo, and the
 * insert returns the new code.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Modelos_Dal
    {
        private readonly string con;

        public tbViaturas_Modelos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, an empty description and brand 0 filter nothing; page 0 or size 0 brings every row.
        /// </summary>
        public List<tbViaturas_Modelos_Model> DevolveRegistos(int inCodigo, string teDescricao, int inMarca, string ficheiroSql, int numeroPagina, int numeroRegistos)
        {
            // A null description is sent as empty text, and Paginacao adds the paging values to
            // the same parameters.
            return BaseDados.DevolveLista<tbViaturas_Modelos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? ""), ("inMarca", inMarca)).Paginacao(numeroPagina, numeroRegistos));
        }

        /// <summary>
        /// The new code, or 0 with the database's message.
        /// </summary>
        public int NovoViatura_Modelo(tbViaturas_Modelos_Model modelo, out string saiMensagem)
        {
            // The bool from EscreveNovo is dropped, so a failure shows only through saiId and
            // saiMensagem.
            BaseDados.EscreveNovo(con, "INSERT INTO tbViaturas_Modelos (inMarca, teDescricao) VALUES (@inMarca, @teDescricao)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaViatura_Modelo(tbViaturas_Modelos_Model modelo, out string saiMensagem)
        {
            // Both brand and description are rewritten, so this can move a model to another brand.
            return BaseDados.Escreve(con, "UPDATE tbViaturas_Modelos SET inMarca = @inMarca, teDescricao = @teDescricao WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo),
                out saiMensagem, "Modelo inexistente: " + modelo.inCodigo);
        }

        public bool ApagaViatura_Modelo(int idModelo, out string saiMensagem)
        {
            // idModelo is sent as the inCodigo parameter, and the text passed last carries the
            // same code.
            return BaseDados.Escreve(con, "DELETE FROM tbViaturas_Modelos WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", idModelo)),
                out saiMensagem, "Modelo inexistente: " + idModelo);
        }
    }
}
