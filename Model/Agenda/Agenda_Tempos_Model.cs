/*
 * One time entry: the employee, a start and an optional end, the document it is booked to, and an
 * occupation code with its description.
 */
using System;

namespace Model.Agenda
{
    public class Agenda_Tempos_Model
    {
        public int inCodigo { get; set; }

        public int inFuncionario { get; set; }

        public string teFuncionario { get; set; }

        public DateTime dhInicio { get; set; }

        /// <summary>
        /// Nullable, unlike dhInicio, so an entry can exist without an end time.
        /// </summary>
        public DateTime? dhFim { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inOcupacao { get; set; }

        public string teOcupacao { get; set; }
    }
}
