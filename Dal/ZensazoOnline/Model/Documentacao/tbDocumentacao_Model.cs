/*
 * One documentation entry: designation, active flag, audit users and dates, an attachment type id
 * with its name, a display order and a path.
 */
using System;

namespace Dal.ZensazoOnline.Model.Documentacao
{
    public class tbDocumentacao_Model
    {
        public int Id { get; set; }

        public string Designacao { get; set; }

        public bool Ativo { get; set; }

        public string UtilizadorCriacao { get; set; }

        public string UtilizadorAlteracao { get; set; }

        public DateTime DataCriacao { get; set; }

        public DateTime DataAlteracao { get; set; }

        public int IdTipoAnexo { get; set; }

        public int Ordem { get; set; }

        public string Caminho { get; set; }

        public string nmTipoAnexo { get; set; }
    }
}
