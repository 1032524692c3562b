/*
 * Lists, adds, updates and deletes vehicle models in tbWebViaturas_Modelos, each tied to a brand
 * through inMarca. Every method passes the connection string kept from the constructor to
 * BaseDados. The listing's SQL comes from a file, and the writes carry inline statements.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbWebViaturas_Modelos_Dal
    {
        private readonly string con;

        public tbWebViaturas_Modelos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, an empty description and brand 0 filter nothing; page 0 or size 0 brings every row.
        /// </summary>
        public List<tbWebViaturas_Modelos_Model> DevolveRegistos(int inCodigo, string teDescricao, int inMarca, string ficheiroSql, int numeroPagina, int numeroRegistos)
        {
            // The file's SQL receives @inCodigo, @teDescricao and @inMarca. A null description
            // goes as "", which leaves that filter open.
            return BaseDados.DevolveLista<tbWebViaturas_Modelos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? ""), ("inMarca", inMarca)).Paginacao(numeroPagina, numeroRegistos));
        }

        /// <summary>
        /// The new code, or 0 with the database's message.
        /// </summary>
        public int NovoViatura_Modelo(tbWebViaturas_Modelos_Model modelo, out string saiMensagem)
        {
            // inCodigo is left out of the insert, so the new code comes from the database through
            // saiId.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWebViaturas_Modelos (inMarca, teDescricao) VALUES (@inMarca, @teDescricao)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaViatura_Modelo(tbWebViaturas_Modelos_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbWebViaturas_Modelos SET inMarca = @inMarca, teDescricao = @teDescricao WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo),
                out saiMensagem, "Modelo inexistente: " + modelo.inCodigo);
        }

        public bool ApagaViatura_Modelo(int idModelo, out string saiMensagem)
        {
            // Deletes by code alone; code 12 puts "Modelo inexistente: 12" in the text handed to
            // Escreve.
            return BaseDados.Escreve(con, "DELETE FROM tbWebViaturas_Modelos WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", idModelo)),
                out saiMensagem, "Modelo inexistente: " + idModelo);
        }
    }
}
