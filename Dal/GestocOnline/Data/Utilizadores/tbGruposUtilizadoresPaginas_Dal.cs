/*
 * Grants and removes a user group's access to one page, named by group, controller and page, and
 * checks whether such a grant exists.
 */
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.GestocOnline.Data.Utilizadores.Classes
{
    /// <summary>
    /// The pages (controller + page) that each user group may open.
    /// </summary>
    public class tbGruposUtilizadoresPaginas_Dal
    {
        private readonly string con;

        public tbGruposUtilizadoresPaginas_Dal(string con)
        {
            this.con = con;
        }

        public bool NovoGrupoUtilizadorPagina(tbGruposUtilizadoresPaginas_Model registo, ref string saiMensagem)
        {
            // Both audit user columns are filled from @UtilizadorCriacao, and both dates from the
            // database clock. The ref message is passed on as Escreve's out argument.
            return BaseDados.Escreve(con, "INSERT INTO tbGruposUtilizadoresPaginas (IdGrupoUtilizador, PaginaController, PaginaPagina, Ativo, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao) " +
                "VALUES (@IdGrupoUtilizador, @PaginaController, @PaginaPagina, @Ativo, @UtilizadorCriacao, @UtilizadorCriacao, NOW(), NOW())", BaseDados.Parametros(registo), out saiMensagem);
        }

        public bool ApagaGrupoUtilizadorPagina(int idGrupoUtilizador, string controller, string pagina, ref string saiMensagem)
        {
            // Removes the grant whatever its Ativo flag. A row must match all three keys to be
            // removed.
            return BaseDados.Escreve(con, "DELETE FROM tbGruposUtilizadoresPaginas WHERE IdGrupoUtilizador = @idGrupoUtilizador AND PaginaController = @controller AND PaginaPagina = @pagina",
                BaseDados.Parametros(("idGrupoUtilizador", idGrupoUtilizador), ("controller", controller), ("pagina", pagina)), out saiMensagem);
        }

        /// <summary>
        /// False with an empty message when there is no such row; false with the database's message when it fails.
        /// </summary>
        public bool ExisteGrupoUtilizadorPagina(int idGrupoUtilizador, string controller, string pagina, out string saiMensagem)
        {
            // The count ignores Ativo, so an inactive grant counts as existing here.
            // tbPaginas_Dal, by contrast, marks a page Seleccionado only for Ativo = 1.
            return Existencia.Existe(con, "SELECT COUNT(*) FROM tbGruposUtilizadoresPaginas WHERE IdGrupoUtilizador = @idGrupoUtilizador AND PaginaController = @controller AND PaginaPagina = @pagina",
                BaseDados.Parametros(("idGrupoUtilizador", idGrupoUtilizador), ("controller", controller), ("pagina", pagina)), out saiMensagem);
        }
    }
}
