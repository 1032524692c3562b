/*
 * Reads, adds and removes UN numbers linked to articles in tbNumero_ONU, keyed by inArtigo rather
 * than by a code of their own. Lists run a caller-named SQL file with paging; the insert and
 * delete are inline SQL through BaseDados.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbNumero_ONU_Dal
    {
        private readonly string con;

        public tbNumero_ONU_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Article 0 and empty texts filter nothing; the texts match in part.
        /// </summary>
        public List<tbNumero_ONU_Model> DevolveRegistos(int inArtigo, string teCodigo, string teDescricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbNumero_ONU_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inArtigo", inArtigo), ("teCodigo", teCodigo ?? ""), ("teDescricao", teDescricao ?? "")).Paginacao(pagina, numeroRegistos));
        }

        public bool NovoRegisto(tbNumero_ONU_Model modelo, out string saiMensagem)
        {
            // Returns the result of Escreve directly, so no new code is reported, unlike the
            // inserts that go through EscreveNovo.
            return BaseDados.Escreve(con, "INSERT INTO tbNumero_ONU (inArtigo, teCodigo, teDescricao) VALUES (@inArtigo, @teCodigo, @teDescricao)",
                BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool ApagaRegisto(int inArtigo, out string saiMensagem)
        {
            // Every row with this inArtigo is deleted, so an article with several numbers loses
            // all of them in one call.
            return BaseDados.Escreve(con, "DELETE FROM tbNumero_ONU WHERE inArtigo = @inArtigo", BaseDados.Parametros(("inArtigo", inArtigo)), out saiMensagem,
                "O artigo " + inArtigo + " não tem número ONU.");
        }
    }
}
