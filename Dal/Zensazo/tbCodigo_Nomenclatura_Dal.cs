/*
 * Keeps the nomenclature codes of articles in tbCodigo_Nomenclatura: a paged, filtered list
 * through a .sql file, an insert of one code, and a delete of all codes of an article.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCodigo_Nomenclatura_Dal
    {
        private readonly string con;

        public tbCodigo_Nomenclatura_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Article 0 and empty texts filter nothing; the texts match in part.
        /// </summary>
        public List<tbCodigo_Nomenclatura_Model> DevolveRegistos(int inArtigo, string teCodigo, string teDescricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbCodigo_Nomenclatura_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inArtigo", inArtigo), ("teCodigo", teCodigo ?? ""), ("teDescricao", teDescricao ?? "")).Paginacao(pagina, numeroRegistos));
        }

        public bool NovoRegisto(tbCodigo_Nomenclatura_Model modelo, out string saiMensagem)
        {
            // Writes the three model fields as they are; the model must carry the article the code
            // belongs to.
            return BaseDados.Escreve(con, "INSERT INTO tbCodigo_Nomenclatura (inArtigo, teCodigo, teDescricao) VALUES (@inArtigo, @teCodigo, @teDescricao)",
                BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool ApagaRegisto(int inArtigo, out string saiMensagem)
        {
            // Removes every row of the article, not a single code. The last argument is the text
            // used for an article that has none.
            return BaseDados.Escreve(con, "DELETE FROM tbCodigo_Nomenclatura WHERE inArtigo = @inArtigo", BaseDados.Parametros(("inArtigo", inArtigo)), out saiMensagem,
                "O artigo " + inArtigo + " não tem código de nomenclatura.");
        }
    }
}
