/*
 * A file attached to an incident: the incident number, its path, notes, a numeric state, creation
 * and change stamps, and a unique identifier kept as text.
 */
namespace Model.Devolucoes
{
    public class tbWeb_DConteudoIncidencias_Model
    {
        public int Id { get; set; }

        public int Incidencia { get; set; }

        public string Caminho { get; set; }

        public string Observacoes { get; set; }

        public int Estado { get; set; }

        public System.DateTime DataCriacao { get; set; }

        public string UtilizadorCriacao { get; set; }

        public System.DateTime DataAlteracao { get; set; }

        public string UtilizadorAlteracao { get; set; }

        public string GuidUnico { get; set; }
    }
}
