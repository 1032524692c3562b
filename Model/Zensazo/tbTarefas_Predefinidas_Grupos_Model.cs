/*
 * Keeps nmDuracao as a double alongside separate ints Horas, Minutos and Segundos. None of these
 * is computed from nmDuracao or from the others.
 */
namespace Model.Zensazo
{
    public class tbTarefas_Predefinidas_Grupos_Model
    {
        public int inTarefa { get; set; }

        public int inGrupo { get; set; }

        public string teDescricao { get; set; }

        public double nmDuracao { get; set; }

        public int Horas { get; set; }

        public int Minutos { get; set; }

        public int Segundos { get; set; }
    }
}
