/*
 * Data holder for a grant of one controller page to one user group; the pair IdGrupoUtilizador and
 * ControllerPagina identifies the row.
 */
using System;

namespace PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores
{
    public class TbGruposUtilizadoresPaginas
    {
        public int IdGrupoUtilizador { get; set; }
        public string ControllerPagina { get; set; }
        public string UtilizadorCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataAlteracao { get; set; }
    }
}
