/*
 * Links one user group id to one page, named by controller and page, with an active flag and
 * creation and change audit fields.
 */
using System;

namespace Dal.GestocOnline.Model.Utilizadores
{
    public class tbGruposUtilizadoresPaginas_Model
    {
        public int IdGrupoUtilizador { get; set; }

        public string PaginaController { get; set; }

        public string PaginaPagina { get; set; }

        public bool Ativo { get; set; }

        public string UtilizadorCriacao { get; set; }

        public string UtilizadorAlteracao { get; set; }

        public DateTime DataCriacao { get; set; }

        public DateTime DataAlteracao { get; set; }
    }
}
