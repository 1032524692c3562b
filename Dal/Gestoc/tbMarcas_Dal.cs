/*
 * Reads, updates and adds brands in tbMarcas, each with a description, a tecdoc flag and a tecdoc
 * id. The general search runs a SQL file with paging, while the lookup by tecdoc id and the writes
 * are inline.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbMarcas_Dal
    {
        private readonly string con;

        public tbMarcas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0, an empty designation and a null tecdoc flag filter nothing.
        /// </summary>
        public List<tbMarcas_Model> DevolveRegistos(string designacao, int id, int? pagina, int? numeroRegistos, bool? tecdoc, string ficheiroSql)
        {
            // A null designation becomes an empty text; id and tecdoc are bound as given.
            return BaseDados.DevolveLista<tbMarcas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("designacao", designacao ?? ""), ("id", id), ("tecdoc", tecdoc)).Paginacao(pagina, numeroRegistos));
        }

        public bool AlteraRegisto(tbMarcas_Model modelo, out string saiMensagem)
        {
            // The row is found by inCodigo, and all three data columns are replaced from the
            // model.
            return BaseDados.Escreve(con, "UPDATE tbMarcas SET teDescricao = @teDescricao, loTecdoc = @loTecdoc, inTecdoc = @inTecdoc WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo), out saiMensagem, "Marca inexistente: " + modelo.inCodigo);
        }

        /// <summary>
        /// The brand with this tecdoc id, or null.
        /// </summary>
        public tbMarcas_Model DevolveMarcaIdTecdoc(int idTecdoc)
        {
            // LIMIT 1 keeps at most one row; with no ORDER BY, if several brands share the id, the
            // database picks which one comes back.
            return BaseDados.DevolveLista<tbMarcas_Model>(con, "SELECT inCodigo, teDescricao, loTecdoc, inTecdoc FROM tbMarcas WHERE inTecdoc = @idTecdoc LIMIT 1",
                BaseDados.Parametros(("idTecdoc", idTecdoc))).FirstOrDefault();
        }

        /// <summary>
        /// The new brand's code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int AdicionaRegisto(tbMarcas_Model modelo, out string saiMensagem)
        {
            // EscreveNovo's bool is not kept, so the returned code alone tells success.
            BaseDados.EscreveNovo(con, "INSERT INTO tbMarcas (teDescricao, loTecdoc, inTecdoc) VALUES (@teDescricao, @loTecdoc, @inTecdoc)",
                BaseDados.Parametros(modelo), out int id, out saiMensagem);
            return id;
        }
    }
}
