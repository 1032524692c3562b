/*
 * Holds ints inTarefas and inTarefasConcluidas, with nothing keeping one at or below the other,
 * beside a string, an int and two DateTime values.
 */
using System;

namespace Model.OfiMaster
{
    public class OfiServicos_Model
    {
        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inTarefas { get; set; }

        public int inTarefasConcluidas { get; set; }

        public DateTime dhData_Inicio { get; set; }

        public DateTime dhData_Fim { get; set; }
    }
}
