/*
 * Lists all the portal's pages for one user group, joining each page to that group's active grant
 * when there is one.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.GestocOnline.Data.Utilizadores.Classes
{
    /// <summary>
    /// The portal's pages in menu order, each marked Seleccionado when the user group may open it.
    /// </summary>
    public class tbPaginas_Dal
    {
        private readonly string con;

        public tbPaginas_Dal(string con)
        {
            this.con = con;
        }

        public List<tbPaginas_Model> DevolveRegistos(int idGrupoUtilizador)
        {
            // The group and Ativo tests sit in the LEFT JOIN's ON clause, not in WHERE. Pages
            // without a grant therefore stay in the list, with Seleccionado false.
            return BaseDados.DevolveLista<tbPaginas_Model>(con,
                "SELECT p.Controller, p.Pagina, p.DesignacaoPagina, p.Menu, p.TextoMenu, p.OrdemMenu, (gp.IdGrupoUtilizador IS NOT NULL) AS Seleccionado " +
                "FROM tbPaginas p LEFT JOIN tbGruposUtilizadoresPaginas gp ON gp.PaginaController = p.Controller AND gp.PaginaPagina = p.Pagina " +
                "AND gp.IdGrupoUtilizador = @idGrupoUtilizador AND gp.Ativo = 1 ORDER BY p.Menu, p.OrdemMenu, p.Controller, p.Pagina",
                BaseDados.Parametros(("idGrupoUtilizador", idGrupoUtilizador)));
        }
    }
}
