/*
 * Keeps the series of each vehicle model in tbWebViaturas_Modelos_Series, where each row stores
 * both its brand and its model. Listing runs SQL read from a file, with paging added. Inserts,
 * updates and deletes use inline statements through BaseDados, on the connection string given at
 * construction.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebViaturas_Modelos_Series_Dal
    {
        private readonly string con;

        public tbWebViaturas_Modelos_Series_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 (series, brand, model) and an empty description filter nothing; page 0 or size 0 brings every row.
        /// </summary>
        public List<tbWebViaturas_Modelos_Series_Model> DevolveRegistos(int inCodigo, int inMarca, int inModelo, string teDescricao, string ficheiroSql, int numeroPagina, int numeroRegistos)
        {
            // Four filter values reach the file's SQL. A null description is turned into "", so it
            // filters nothing.
            return BaseDados.DevolveLista<tbWebViaturas_Modelos_Series_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inMarca", inMarca), ("inModelo", inModelo), ("teDescricao", teDescricao ?? "")).Paginacao(numeroPagina, numeroRegistos));
        }

        /// <summary>
        /// The new code, or 0 with the database's message.
        /// </summary>
        public int NovoViatura_Modelo_Serie(tbWebViaturas_Modelos_Series_Model modelo, out string saiMensagem)
        {
            // The new series code comes back from the database in saiId; the model's own inCodigo
            // is not inserted.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWebViaturas_Modelos_Series (inMarca, inModelo, teDescricao) VALUES (@inMarca, @inModelo, @teDescricao)", BaseDados.Parametros(modelo),
                out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaViatura_Modelo_Serie(tbWebViaturas_Modelos_Series_Model modelo, out string saiMensagem)
        {
            // Brand, model and description are all rewritten from the given model, keyed by its
            // inCodigo.
            return BaseDados.Escreve(con, "UPDATE tbWebViaturas_Modelos_Series SET inMarca = @inMarca, inModelo = @inModelo, teDescricao = @teDescricao WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo), out saiMensagem, "Série inexistente: " + modelo.inCodigo);
        }

        public bool ApagaViatura_Modelo_Serie(int idSerie, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWebViaturas_Modelos_Series WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", idSerie)),
                out saiMensagem, "Série inexistente: " + idSerie);
        }
    }
}
