/*
 * Holds an invoiced document's type, number, date, customer name, tax number, net total and
 * teMatricula, plus a second type-and-number pair in teOr_Tipo and inOr_Numero.
 */
using System;

namespace Model.Zensazo
{
    public class VendasOrsFaturadasModel
    {
        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public DateTime dhData_Emissao { get; set; }

        public string teNome { get; set; }

        public string teContribuinte { get; set; }

        public decimal moTotal_Liquido { get; set; }

        public string teOr_Tipo { get; set; }

        public int inOr_Numero { get; set; }

        public string teMatricula { get; set; }
    }
}
