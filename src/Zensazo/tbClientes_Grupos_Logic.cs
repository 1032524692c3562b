/*
 * Lists client groups by passing the id, description and paging values, with the
 * tbClientes_Grupos.sql path, to a data-layer object built on the configured or given connection.
 */
using System.Collections.Generic;
using System.Web;
using Model.Zensazo;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    public class tbClientes_Grupos_Logic
    {
        private tbClientes_Grupos_Dal tbClientesGruposDal;
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        public tbClientes_Grupos_Logic()
        {
            tbClientesGruposDal = new tbClientes_Grupos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        public tbClientes_Grupos_Logic(string con)
        {
            tbClientesGruposDal = new tbClientes_Grupos_Dal(con);
        }
        /// <summary>
        /// pagina and numeroRegistos are nullable and reach the data layer as they are.
        /// </summary>
        public List<tbClientes_Grupos_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos)
        {
            string caminho = pastaFicheirosSql + "tbClientes_Grupos.sql";
            return tbClientesGruposDal.DevolveRegistos(id, descricao, pagina, numeroRegistos, caminho);
        }
    }
}
