/*
 * Describes a user group: id, software code, designation, entity type and active flag, plus the
 * users who created and last changed it, with both timestamps.
 */
using System;

namespace Dal.GestocOnline.Model.Utilizadores
{
    public class tbGruposUtilizadores_Model
    {
        public int Id { get; set; }

        public string CodigoSoftware { get; set; }

        public string Designacao { get; set; }

        public int TipoEntidade { get; set; }

        public bool Ativo { get; set; }

        public string UtilizadorCriacao { get; set; }

        public string UtilizadorAlteracao { get; set; }

        public DateTime DataCriacao { get; set; }

        public DateTime DataAlteracao { get; set; }
    }
}
