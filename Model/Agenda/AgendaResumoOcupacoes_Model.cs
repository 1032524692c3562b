using System;

namespace Model.Agenda
{
    /// <summary>
    /// Minutes are decimal, so fractions of a minute survive. TaxaOcupacaoTotal is stored as given,
    /// not computed here.
    /// </summary>
    public class AgendaResumoOcupacoes_Model
    {
        public DateTime Dia { get; set; }

        public decimal MinutosOcupados { get; set; }

        public decimal MinutosDisponiveis { get; set; }

        public int TotalTarefas { get; set; }

        public decimal TaxaOcupacaoTotal { get; set; }
    }
}
