using System.Collections.Generic;
using System.Web;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business wrapper for articles related to a given article. It resolves the SQL file path and
    /// hands the query to the data layer.
    /// </summary>
    public class tbArtigos_Relacionados_Logic
    {
        private readonly Dal.Zensazo.tbArtigos_Relacionados_Dal _tbArtigosRelacionadosDal;
        /// <summary>
        /// MapPath needs a live request. Field initializers run before either constructor, so
        /// building this class outside a web request fails even when a connection string is passed
        /// in.
        /// </summary>
        private readonly string _pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbArtigos_Relacionados_Logic()
        {
            // Reads the connection string from the "Global_ConnectionZensazo" setting on every
            // construction.
            _tbArtigosRelacionadosDal = new Dal.Zensazo.tbArtigos_Relacionados_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        public tbArtigos_Relacionados_Logic(string con)
        {
            _tbArtigosRelacionadosDal = new Dal.Zensazo.tbArtigos_Relacionados_Dal(con);
        }

        /// <summary>
        /// The SQL file path is rebuilt per call. Renaming the file under Querys/Zensazo breaks this
        /// lookup.
        /// </summary>
        public List<tbArtigos_Relacionados_Model> DevolveRegistos(int inArtigo)
        {
            string sIniFile = _pastaFicheirosSql + "tbArtigos_Relacionados.sql";

            return _tbArtigosRelacionadosDal.DevolveRegistos(inArtigo, sIniFile);
        }
    }
}
