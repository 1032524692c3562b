/*
 * Holds a sales document's type, number, issue date, entity and net total plus a teMatricula
 * string, as settable properties only.
 */
using System;

namespace Model.Vendas
{
    public class VendasModel
    {
        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public DateTime dhData_Emissao { get; set; }

        public int inEntidade { get; set; }

        public decimal moTotal_Liquido { get; set; }

        public string teMatricula { get; set; }
    }
}
