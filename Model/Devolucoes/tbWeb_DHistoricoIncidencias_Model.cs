/*
 * One entry in an incident's history: the incident id, the state, and the creation and change user
 * and time.
 */
namespace Model.Devolucoes
{
    public class tbWeb_DHistoricoIncidencias_Model
    {
        public int Id { get; set; }

        public int IdIncidencia { get; set; }

        public int Estado { get; set; }

        public System.DateTime DataCriacao { get; set; }

        public string UtilizadorCriacao { get; set; }

        public System.DateTime DataAlteracao { get; set; }

        public string UtilizadorAlteracao { get; set; }
    }
}
