/*
 * Lists, adds and deletes an article's characteristics, each a description and value pair with its
 * own number that the insert leaves to the database.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbArtigos_Caracteristicas_Dal
    {
        private readonly string con;

        public tbArtigos_Caracteristicas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Number 0, article 0 and an empty description filter nothing; the description matches in part.
        /// </summary>
        public List<tbArtigos_Caracteristicas_Model> DevolveRegistos(int inNumero, int inArtigo, string teDescricao, string ficheiroSql)
        {
            // A null description is sent as an empty string, so the query always receives the
            // no-filter text instead of a null.
            return BaseDados.DevolveLista<tbArtigos_Caracteristicas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inNumero", inNumero), ("inArtigo", inArtigo), ("teDescricao", teDescricao ?? "")));
        }

        /// <summary>
        /// The new number, or 0 with the reason in saiMensagem.
        /// </summary>
        public int NovoRegisto(tbArtigos_Caracteristicas_Model modelo, out string saiMensagem)
        {
            // inNumero is left out of the column list, so the new number can only come back
            // through id from EscreveNovo.
            BaseDados.EscreveNovo(con, "INSERT INTO tbArtigos_Caracteristicas (inArtigo, teDescricao, teValor) VALUES (@inArtigo, @teDescricao, @teValor)",
                BaseDados.Parametros(modelo), out int id, out saiMensagem);
            return id;
        }

        public bool ApagaRegisto(int inNumero, out string saiMensagem)
        {
            // The row is found by number alone, and the same number is appended to the message
            // text.
            return BaseDados.Escreve(con, "DELETE FROM tbArtigos_Caracteristicas WHERE inNumero = @inNumero", BaseDados.Parametros(("inNumero", inNumero)),
                out saiMensagem, "Característica inexistente: " + inNumero);
        }
    }
}
