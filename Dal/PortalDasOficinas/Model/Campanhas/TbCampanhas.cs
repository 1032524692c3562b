/*
 * Data holder for one campaign row: owning member id, title, subtitle, description, a start and
 * end date, an image string, an active flag, and creation and alteration audit fields; it carries
 * no logic.
 */
using System;

namespace PortalDasOficinas.Dal.Model.PortalDasOficinas.Campanhas
{
    public class TbCampanhas
    {
        public int Id { get; set; }
        public int IdMembro { get; set; }
        public string Titulo { get; set; }
        public string SubTitulo { get; set; }
        public string Descricao { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
        public string Imagem { get; set; }
        public bool Ativo { get; set; }
        public string UtilizadorCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataAlteracao { get; set; }
    }
}
