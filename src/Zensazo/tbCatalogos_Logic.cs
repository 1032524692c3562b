/*
 * Forwards catalog queries to tbCatalogos_Dal with the path of tbCatalogos.sql, resolved from the
 * web app when the object is built.
 */
using System.Collections.Generic;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbCatalogos_Logic
    {
        private tbCatalogos_Dal tbCatalogosDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbCatalogos_Logic()
        {
            tbCatalogosDal = new Dal.Zensazo.tbCatalogos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbCatalogos_Logic(string con)
        {
            tbCatalogosDal = new Dal.Zensazo.tbCatalogos_Dal(con);
        }

        /// <summary>
        /// The id and the five reference strings are passed in order 1 to 5, followed by the file
        /// path. Swapping two references here would filter on the wrong column without any compile
        /// error.
        /// </summary>
        public List<tbCatalogos_Model> DevolveRegistos(int id, string teReferencia1, string teReferencia2, string teReferencia3, string teReferencia4, string teReferencia5)
        {
            //O código só pode ser referente a uma listagem ou consulta neste caso
            string sIniFile = pastaFicheirosSql + "tbCatalogos.sql";
            return tbCatalogosDal.DevolveRegistos(id, teReferencia1, teReferencia2, teReferencia3, teReferencia4, teReferencia5, sIniFile);
        }
    }
}
