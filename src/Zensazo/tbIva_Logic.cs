/*
 * Lists tbIva records, filtered by nuTaxa and description with optional paging, by passing the
 * filters and the tbIva.sql path to a tbIva_Dal.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbIva_Logic
    {
        private readonly string _pastaFicheirosSql;

        private readonly tbIva_Dal _tbIvaDal;

        /// <summary>
        /// Maps the query folder from the current HTTP request, so this constructor needs one.
        /// </summary>
        public tbIva_Logic()
        {
            _tbIvaDal = new tbIva_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
            _pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");
        }

        /// <summary>
        /// Takes the folder directly, so HttpContext is not needed. The file name is appended with
        /// no separator, so the folder must end with one.
        /// </summary>
        public tbIva_Logic(string connectionStrings, string pastaFicheiro)
        {
            _tbIvaDal = new tbIva_Dal(connectionStrings);
            _pastaFicheirosSql = pastaFicheiro;
        }

        public List<tbIva_Model> DevolveRegistos(decimal? nuTaxa, string teDescricao, int? pagina, int? numeroRegistos)
        {
            string ficheiroSql = _pastaFicheirosSql + "tbIva.sql";
            return _tbIvaDal.DevolveRegistos(nuTaxa, teDescricao, pagina, numeroRegistos, ficheiroSql);
        }
    }
}
