/*
 * Contract linking user groups to pages, where a page is named by controller and page name. It can
 * add, remove or check a link, each with a message output.
 */
using Logic.GestocOnline.Model.Utilizadores;

namespace Logic.GestocOnline.ValdaZo.Utilizadores.Interfaces
{
    interface ItbGruposUtilizadoresPaginas_Logic
    {
        bool NovoGrupoUtilizadorPagina(GruposUtilizadoresPaginas_Model grupoUtilizadorPagina, out string saiMensagem);
        bool ApagaGrupoUtilizadorPagina(int idGrupoUtilizador, string controller, string pagina, out string saiMensagem);
        bool ExisteGrupoUtilizadorPagina(int idGrupoUtilizador, string controller, string pagina, out string saiMensagem);
    }
}
