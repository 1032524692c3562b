/*
 * Holds an alert tied to a registration and a client, with active and handled flags, an origin
 * code, operators kept in one text field, three dates and a document type and number. It has no
 * logic, so each date is DateTime.MinValue until it is set.
 */
using System;

namespace Model.Zensazo
{
    public class tbViaturas_Alertas_Model
    {
        public int inCodigo { get; set; }

        public string teMatricula { get; set; }

        public string teNatureza { get; set; }

        public int inCliente { get; set; }

        public bool loActivo { get; set; }

        public short byOrigem { get; set; }

        /// <summary>
        /// A single string, even though it holds operators, so any splitting is up to the code that
        /// reads it.
        /// </summary>
        public string teOperadores { get; set; }

        public DateTime dhData { get; set; }

        public DateTime dhAlarme { get; set; }

        public DateTime dhData_Fim { get; set; }

        public string teResumo { get; set; }

        public string meConteudo { get; set; }

        public string teDocTipo { get; set; }

        public int inDocNumero { get; set; }

        public bool loTratado { get; set; }
    }
}
