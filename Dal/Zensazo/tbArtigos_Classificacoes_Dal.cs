/*
 * Reads classifications in two shapes: a paged list filtered by id and designation from a SQL
 * file, and a short id and value list for an autocomplete.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbArtigos_Classificacoes_Dal
    {
        private readonly string con;

        public tbArtigos_Classificacoes_Dal(string con)
        {
            this.con = con;
        }

        public List<tbArtigos_Classificacoes_Model> DevolveRegistos(int id, string designacao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            // The filters go into the dictionary first, and Paginacao then adds the page settings
            // to that same dictionary.
            return BaseDados.DevolveLista<tbArtigos_Classificacoes_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("designacao", designacao ?? "")).Paginacao(pagina, numeroRegistos));
        }

        public List<tbArtigos_Classificacoes_ModelAutoComplete> DevolveRegistosAutoComplete()
        {
            // The columns are renamed to id and value to fit the autocomplete model, and the rows
            // come sorted by description.
            return BaseDados.DevolveLista<tbArtigos_Classificacoes_ModelAutoComplete>(con,
                "SELECT inCodigo AS id, teDescricao AS value FROM tbArtigos_Classificacoes ORDER BY teDescricao");
        }
    }
}
