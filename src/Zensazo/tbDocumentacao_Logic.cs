/*
 * Reads documentation records through tbDocumentacao_Dal. Each query is paired with the
 * tbDocumentacao.sql file, which sits in a folder chosen when the object is constructed.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbDocumentacao_Logic
    {
        private readonly string _pastaFicheirosSql;

        private readonly tbDocumentacao_Dal _tbDocumentacao_Dal;

        /// <summary>
        /// Reads the connection from the Global_ConnectionZensazo setting and maps the folder from
        /// the current request, so this constructor needs HttpContext.Current.
        /// </summary>
        public tbDocumentacao_Logic()
        {
            _tbDocumentacao_Dal = new tbDocumentacao_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
            _pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        }

        /// <summary>
        /// The folder is used as a plain prefix, so it needs a trailing separator; for example,
        /// "C:/q/" gives "C:/q/tbDocumentacao.sql".
        /// </summary>
        public tbDocumentacao_Logic(string connectionStrings, string pastaFicheiro)
        {
            _tbDocumentacao_Dal = new tbDocumentacao_Dal(connectionStrings);
            _pastaFicheirosSql = pastaFicheiro;
        }

        public List<tbDocumentacao_Model> DevolveRegistos(int inCodigo, string teChave, bool pesquisaChave)
        {
            var pesquisa = _pastaFicheirosSql + @"tbDocumentacao.sql";
            return _tbDocumentacao_Dal.DevolveRegistos(inCodigo, teChave, pesquisaChave, pesquisa);
        }
    }
}
