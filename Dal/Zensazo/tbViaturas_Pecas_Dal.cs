/*
 * Lists, finds, adds and deletes the parts recorded against vehicles in tbViaturas_Pecas. Unlike
 * most readers here, the query is a constant in the class, so DevolveRegistos and DevolveRegisto
 * run the same filtered statement.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Pecas_Dal
    {
        private readonly string con;

        /// <summary>
        /// Each filter switches itself off when its parameter is '' or 0. ORDER BY inCodigo puts
        /// the lowest-coded match first.
        /// </summary>
        private const string Sql = "SELECT inCodigo, teMatricula, inArtigo, teDescricao, teReferencia FROM tbViaturas_Pecas " +
            "WHERE (@teMatricula = '' OR teMatricula = @teMatricula) AND (@inArtigo = 0 OR inArtigo = @inArtigo) ORDER BY inCodigo";

        public tbViaturas_Pecas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// An empty plate and article 0 filter nothing.
        /// </summary>
        public List<tbViaturas_Pecas_Model> DevolveRegistos(string teMatricula, int inArtigo)
        {
            // A null plate becomes '' so it falls into the no-filter branch of the WHERE clause
            // instead of being compared as a null.
            return BaseDados.DevolveLista<tbViaturas_Pecas_Model>(con, Sql, BaseDados.Parametros(("teMatricula", teMatricula ?? ""), ("inArtigo", inArtigo)));
        }

        /// <summary>
        /// The part of this article on this vehicle, or null.
        /// </summary>
        public tbViaturas_Pecas_Model DevolveRegisto(string teMatricula, int inArtigo)
        {
            // With several matches the lowest inCodigo wins. An empty plate together with article
            // 0 makes this the first part of the whole table.
            return DevolveRegistos(teMatricula, inArtigo).FirstOrDefault();
        }

        public bool AdicionaRegisto(tbViaturas_Pecas_Model modelo, out string saiMensagem, out int saiId)
        {
            return BaseDados.EscreveNovo(con, "INSERT INTO tbViaturas_Pecas (teMatricula, inArtigo, teDescricao, teReferencia) VALUES (@teMatricula, @inArtigo, @teDescricao, @teReferencia)",
                BaseDados.Parametros(modelo), out saiId, out saiMensagem);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // Deletes by inCodigo alone, not by the plate and article that DevolveRegisto looks
            // up.
            return BaseDados.Escreve(con, "DELETE FROM tbViaturas_Pecas WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)),
                out saiMensagem, "Peça inexistente: " + inCodigo);
        }
    }
}
