/*
 * Lists subfamilies one page at a time with a page count, and updates one subfamily by inCodigo.
 * The listing runs the SQL file twice: once with paging cleared, to count every match, and once
 * paged, for the rows it returns.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbSubFamilias_Dal
    {
        private readonly string con;

        public tbSubFamilias_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, family 0 and an empty description filter nothing; totalPaginas counts the pages of numeroRegistos rows.
        /// </summary>
        public List<tbSubFamilias_Model> DevolveRegistos(int inCodigo, string teDescricao, int inFamilia, int? pagina, int? numeroRegistos, string ficheiroSql, out int totalPaginas)
        {
            var parametros = BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? ""), ("inFamilia", inFamilia)).Paginacao(pagina, numeroRegistos);
            var todos = BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? ""), ("inFamilia", inFamilia)).Paginacao(null, null);
            int total = BaseDados.DevolveLista<tbSubFamilias_Model>(con, BaseDados.LeSql(ficheiroSql), todos).Count;
            // The page size is read back from the paged parameters, so it is the value Paginacao
            // stored, not the raw numeroRegistos.
            int tamanho = (int)parametros["numeroRegistos"];
            // Ceiling division: 23 rows in pages of 10 give (23 + 9) / 10 = 3; a size of
            // int.MaxValue counts as one page, or as zero pages when nothing matches.
            totalPaginas = tamanho == int.MaxValue ? (total > 0 ? 1 : 0) : (total + tamanho - 1) / tamanho;
            return BaseDados.DevolveLista<tbSubFamilias_Model>(con, BaseDados.LeSql(ficheiroSql), parametros);
        }

        public bool AlteraRegisto(tbSubFamilias_Model model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbSubFamilias SET teDescricao = @teDescricao, inFamilia = @inFamilia WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(model), out saiMensagem, "Subfamília inexistente: " + model.inCodigo);
        }
    }
}
