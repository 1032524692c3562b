/*
 * Document entry with an attachment-type id, designation, order, path, active flag, creating and
 * altering users with their dates, and the type's designation text.
 */
using System;

namespace Logic.GestocOnline.Model.Documentacao
{
    public class DocumentacaoModel
    {

        public int Id { get; set; }
        public int IdTipoAnexo { get; set; }
        public string Designacao { get; set; }
        public int Ordem { get; set; }
        public string Caminho { get; set; }
        public bool Ativo { get; set; }
        public string UtilizadorCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        /// <summary>
        /// Both audit dates are non-nullable, so unset values read as DateTime.MinValue.
        /// </summary>
        public DateTime DataCriacao { get; set; }
        public DateTime DataAlteracao { get; set; }

        /// <summary>
        /// This text sits alongside IdTipoAnexo. Nothing here keeps the two in step.
        /// </summary>
        public string DesignacaoTipoAnexo { get; set; }

    }
}
