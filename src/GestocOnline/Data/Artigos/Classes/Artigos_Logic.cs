/*
 * Reads article figures through the article data layer. Each method pairs its arguments with a
 * named SQL file from the Querys/Gestoc_Online folder and converts the returned rows with
 * Translates.ToLogicObject. The query text lives in those files, and the connection string comes
 * from configuration or from the caller.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Dal.GestocOnline.Data.Classes;
using Logic.GestocOnline.Data.Artigos.Interfaces;
using Logic.GestocOnline.Model.Artigos;
using Logic.GestocOnline.Translate.Artigos;

namespace Logic.GestocOnline.Data.Artigos.Classes
{
    public class Artigos_Logic : IArtigos_Logic
    {
        private readonly tbArtigos_Dal tbArtigosDal;
        /// <summary>
        /// Mapped from the current HTTP request, so the class cannot be built outside one.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc_Online/");

        public Artigos_Logic()
        {
            tbArtigosDal = new tbArtigos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        public Artigos_Logic(string con)
        {
            tbArtigosDal = new tbArtigos_Dal(con);
        }

        public List<ArtigosAcumulados_Model> DevolveRegistos(int idArtigo)
        {
            string ficheiroSql = pastaFicheirosSql + "ArtigosAcumulados.sql";
            return Translates.ToLogicObject(tbArtigosDal.DevolveRegistos(idArtigo, ficheiroSql));

        }

        public ArtigosExistencias_Model DevoExistencias()
        {
            string ficheiroSql = pastaFicheirosSql + "ArtigosExistencias.sql";
            return Translates.ToLogicObject(tbArtigosDal.DevoExistencias(ficheiroSql));

        }

        public List<ArtigosExistenciasDetalhe_Model> DevoExistenciasDetalhe(int pagina, int numeroRegistos)
        {
            string ficheiroSql = pastaFicheirosSql + "ArtigosExistenciasDetalhe.sql";
            // The page number and page size go to the data layer as given, with no range check
            // here.
            return Translates.ToLogicObject(tbArtigosDal.DevolveExistenciasDetalhe(pagina, numeroRegistos, ficheiroSql));
        }
    }
}
