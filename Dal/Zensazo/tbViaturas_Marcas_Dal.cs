/*
 * Reads, adds and renames vehicle brands, where a brand holds only a description. Reads come from
 * an SQL file with paging added to the filters. Writes go by inCodigo, and the insert returns the
 * new code.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Marcas_Dal
    {
        private readonly string con;

        public tbViaturas_Marcas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and an empty description filter nothing; page 0 or size 0 brings every row.
        /// </summary>
        public List<tbViaturas_Marcas_Model> DevolveRegistos(int inCodigo, string teDescricao, string ficheiroSql, int numeroPagina, int numeroRegistos)
        {
            // Paginacao is applied to the filter parameters, so the SQL file receives both the
            // filters and the paging values.
            return BaseDados.DevolveLista<tbViaturas_Marcas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? "")).Paginacao(numeroPagina, numeroRegistos));
        }

        /// <summary>
        /// The new code, or 0 with the database's message.
        /// </summary>
        public int NovaViatura_Marca(tbViaturas_Marcas_Model modelo, out string saiMensagem)
        {
            // Only the description is inserted. The new code comes back through saiId, while the
            // bool from EscreveNovo is dropped.
            BaseDados.EscreveNovo(con, "INSERT INTO tbViaturas_Marcas (teDescricao) VALUES (@teDescricao)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaViatura_Marca(tbViaturas_Marcas_Model modelo, out string saiMensagem)
        {
            // Changes the description of the row with the model's code.
            return BaseDados.Escreve(con, "UPDATE tbViaturas_Marcas SET teDescricao = @teDescricao WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo),
                out saiMensagem, "Marca inexistente: " + modelo.inCodigo);
        }
    }
}
