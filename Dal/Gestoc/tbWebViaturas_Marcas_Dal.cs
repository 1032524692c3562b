/*
 * Reads and writes vehicle brands in tbWebViaturas_Marcas, using the connection string given at
 * construction. Listing runs SQL read from a file, while the insert and update carry their own
 * statements, each built from a model's values through BaseDados.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebViaturas_Marcas_Dal
    {
        private readonly string con;

        public tbWebViaturas_Marcas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and an empty description filter nothing; page 0 or size 0 brings every row.
        /// </summary>
        public List<tbWebViaturas_Marcas_Model> DevolveRegistos(int inCodigo, string teDescricao, string ficheiroSql, int numeroPagina, int numeroRegistos)
        {
            // A null description is sent as an empty string, so it leaves the description filter
            // open just as "" does.
            return BaseDados.DevolveLista<tbWebViaturas_Marcas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? "")).Paginacao(numeroPagina, numeroRegistos));
        }

        /// <summary>
        /// The new code, or 0 with the database's message.
        /// </summary>
        public int NovaViatura_Marca(tbWebViaturas_Marcas_Model modelo, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbWebViaturas_Marcas (teDescricao) VALUES (@teDescricao)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaViatura_Marca(tbWebViaturas_Marcas_Model modelo, out string saiMensagem)
        {
            // Only the description changes. A code of 7 puts "Marca inexistente: 7" in the text
            // handed to Escreve.
            return BaseDados.Escreve(con, "UPDATE tbWebViaturas_Marcas SET teDescricao = @teDescricao WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo),
                out saiMensagem, "Marca inexistente: " + modelo.inCodigo);
        }
    }
}
