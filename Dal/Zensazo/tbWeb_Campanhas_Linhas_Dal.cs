/*
 * Lists, adds and deletes the campaign lines of tbWeb_Campanhas_Linhas. The list method runs the
 * same SQL file twice. It first wraps the file in a COUNT(*) to size the result, then paginates it
 * to fetch one page.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWeb_Campanhas_Linhas_Dal
    {
        private readonly string con;

        public tbWeb_Campanhas_Linhas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Line 0 and campaign 0 filter nothing; totalPaginas counts the pages of numeroRegistos rows
        /// (1 with no page size).
        /// </summary>
        public List<tbWeb_Campanhas_Linhas_Model> DevolveRegistos(int inRegisto, int inCampanha, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            var parametros = BaseDados.Parametros(("inRegisto", inRegisto), ("inCampanha", inCampanha));
            // The dictionary is copied so the unpaginated count gets its own parameter set, and
            // parametros stays free for the paged query. The file's SQL must be valid as a derived
            // table, which SQL also requires to carry an alias, here registos.
            int total = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            // Ceiling division: 45 rows at 20 per page give (45 + 19) / 20 = 3. No rows give 0,
            // and a null or zero page size gives 1.
            totalPaginas = numeroRegistos.GetValueOrDefault() > 0 ? (total + numeroRegistos.Value - 1) / numeroRegistos.Value : 1;
            return BaseDados.DevolveLista<tbWeb_Campanhas_Linhas_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new line's code, or 0 with the database's message (a campaign that does not exist is refused).
        /// </summary>
        public int AdicionaRegisto(tbWeb_Campanhas_Linhas_Model modelo, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_Campanhas_Linhas (inCampanha, inArtigo, nuDesconto) VALUES (@inCampanha, @inArtigo, @nuDesconto)",
                BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool ApagaRegisto(int inRegisto, out string saiMensagem)
        {
            // The argument inRegisto is bound to column inCodigo.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Campanhas_Linhas WHERE inCodigo = @inRegisto", BaseDados.Parametros(("inRegisto", inRegisto)), out saiMensagem,
                "Linha de campanha inexistente: " + inRegisto);
        }
    }
}
