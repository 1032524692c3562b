/*
 * Holds a warranty for a registration: the warranty entity's name, a policy text, and start and
 * end dates.
 */
using System;

namespace Model.Zensazo
{
    public class tbViaturas_Garantias_Model
    {
        public int inCodigo { get; set; }

        public string teMatricula { get; set; }

        public string teEntidadeGarantiaDesignacao { get; set; }

        public string teApolice { get; set; }

        public DateTime dhData_Inicio { get; set; }

        public DateTime dhData_Fim { get; set; }
    }
}
