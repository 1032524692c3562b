/*
 * Grants pages to user groups: each row in tbGruposUtilizadoresPaginas pairs a group id with a
 * controller name, and that pair is the only key. Rows are listed, added or deleted, never
 * updated.
 */
using System.Collections.Generic;
using Dal;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.GruposUtilizadores
{
    public class TbGruposUtilizadoresPaginasDal : ITbGruposUtilizadoresPaginasDal
    {
        private readonly string con;

        public TbGruposUtilizadoresPaginasDal(string con)
        {
            this.con = con;
        }

        public List<TbGruposUtilizadoresPaginas> DevolveTodos()
        {
            return BaseDados.DevolveLista<TbGruposUtilizadoresPaginas>(con, "SELECT * FROM tbGruposUtilizadoresPaginas ORDER BY IdGrupoUtilizador, ControllerPagina");
        }

        public bool AdicionaRegisto(TbGruposUtilizadoresPaginas modelo, out string saiMensagem, out int saiId)
        {
            // Rows have no generated id, so saiId reports the group id and the insert goes through
            // Escreve rather than EscreveNovo, with no not-found message.
            saiId = modelo.IdGrupoUtilizador;
            return BaseDados.Escreve(con, @"INSERT INTO tbGruposUtilizadoresPaginas (IdGrupoUtilizador, ControllerPagina, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao)
                VALUES (@IdGrupoUtilizador, @ControllerPagina, @UtilizadorCriacao, @UtilizadorAlteracao, @DataCriacao, @DataAlteracao)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool ApagaRegisto(int idGrupoUtilizador, string controllerPagina, out string saiMensagem, out int saiId)
        {
            // Both the group id and the controller name must match; saiId again carries the group
            // id.
            saiId = idGrupoUtilizador;
            return BaseDados.Escreve(con, "DELETE FROM tbGruposUtilizadoresPaginas WHERE IdGrupoUtilizador = @idGrupoUtilizador AND ControllerPagina = @controllerPagina",
                BaseDados.Parametros(("idGrupoUtilizador", idGrupoUtilizador), ("controllerPagina", controllerPagina)), out saiMensagem, "Registo não encontrado.");
        }
    }
}
