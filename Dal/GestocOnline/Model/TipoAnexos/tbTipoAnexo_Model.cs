/*
 * Holds an attachment type: designation and active flag, plus the users who created and last
 * changed it, with both timestamps.
 */
using System;

namespace Dal.GestocOnline.Model.TipoAnexos
{
    public class tbTipoAnexo_Model
    {
        public int Id { get; set; }

        public string Designacao { get; set; }

        public bool Ativo { get; set; }

        public string UtilizadorCriacao { get; set; }

        public string UtilizadorAlteracao { get; set; }

        public DateTime DataCriacao { get; set; }

        public DateTime DataAlteracao { get; set; }
    }
}
