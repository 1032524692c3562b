/*
 * Reads the articles associated with one article through a data-access object that runs a query
 * kept in an SQL file. The default constructor takes the connection from configuration and the
 * folder from the web app.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbArtigos_Associados_Logic
    {
        readonly string _pastaFicheirosSql;
        readonly tbArtigos_Associados_Dal _tbArtigos_Associados_Dal;

        public tbArtigos_Associados_Logic()
        {
            _tbArtigos_Associados_Dal =
                new tbArtigos_Associados_Dal(
                new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
            _pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        }

        public tbArtigos_Associados_Logic(string connectionStrings, string pastaFicheiro)
        {
            _tbArtigos_Associados_Dal = new tbArtigos_Associados_Dal(connectionStrings);
            // Must end with a path separator, since the file name is appended by plain
            // concatenation: a folder Q/ gives Q/tbArtigos_Associados.sql, but Q gives
            // QtbArtigos_Associados.sql.
            _pastaFicheirosSql = pastaFicheiro;
        }

        public List<tbArtigos_Associados_Model> DevolveRegistos(int inArtigo)
        {
            string ficheiroSql = _pastaFicheirosSql + "tbArtigos_Associados.sql";
            return _tbArtigos_Associados_Dal.DevolveRegistos(inArtigo, ficheiroSql);
        }
    }
}
