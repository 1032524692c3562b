/*
 * Builds a tbAvaliacoes_Dal from a connection string and forwards paged record queries to it,
 * adding the path of tbAvaliacoes.sql in the web app's Querys/Zensazo folder. That folder is
 * resolved through HttpContext.Current when the object is created, so this class can only be built
 * during a web request.
 */
using System.Collections.Generic;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbAvaliacoes_Logic
    {
        private tbAvaliacoes_Dal tbAvaliacoesDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbAvaliacoes_Logic()
        {
            tbAvaliacoesDal = new Dal.Zensazo.tbAvaliacoes_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbAvaliacoes_Logic(string con)
        {
            tbAvaliacoesDal = new Dal.Zensazo.tbAvaliacoes_Dal(con);
        }

        /// <summary>
        /// The page number and page size are nullable and go to the Dal unchanged, so what a null
        /// value means is up to the Dal.
        /// </summary>
        public List<tbAvaliacoes_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos)
        {
            //O código só pode ser referente a uma listagem ou consulta neste caso
            string sIniFile = pastaFicheirosSql + "tbAvaliacoes.sql";
            return tbAvaliacoesDal.DevolveRegistos(id, descricao, pagina, numeroRegistos, sIniFile);
        }
    }
}
