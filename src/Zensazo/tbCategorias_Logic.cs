/*
 * Forwards paged category queries to tbCategorias_Dal with the path of tbCategorias.sql.
 * Construction needs an active web request to resolve the folder.
 */
using System.Collections.Generic;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbCategorias_Logic
    {
        private tbCategorias_Dal tbCategoriasDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbCategorias_Logic()
        {
            tbCategoriasDal = new Dal.Zensazo.tbCategorias_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbCategorias_Logic(string con)
        {
            tbCategoriasDal = new Dal.Zensazo.tbCategorias_Dal(con);
        }

        /// <summary>
        /// Here id is a string, unlike the int id in the other listing classes, so it reaches the
        /// Dal as text.
        /// </summary>
        public List<tbCategorias_Model> DevolveRegistos(string id, string descricao, int? pagina, int? numeroRegistos)
        {
            //O código só pode ser referente a uma listagem ou consulta neste caso
            string sIniFile = pastaFicheirosSql + "tbCategorias.sql";
            return tbCategoriasDal.DevolveRegistos(id, descricao, pagina, numeroRegistos, sIniFile);
        }
    }
}
