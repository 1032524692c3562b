/*
 * Stores nuTempo as a double beside independent ints Horas, Minutos and Segundos, and no
 * conversion links them.
 */
namespace Model.Zensazo
{
    public class tbTarefas_Predefinidas_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public double nuTempo { get; set; }

        public int Horas { get; set; }

        public int Minutos { get; set; }

        public int Segundos { get; set; }
    }
}
