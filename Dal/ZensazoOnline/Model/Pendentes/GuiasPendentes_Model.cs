/*
 * One pending document row: client, description, a count and a number of days, execution, issue
 * and due dates, document type and number, value, net, pending and accumulated amounts, and an
 * entity code.
 */
using System;

namespace Dal.ZensazoOnline.Model.Pendentes
{
    public class GuiasPendentes_Model
    {
        public int inCliente { get; set; }

        public string teDescricao { get; set; }

        public int total { get; set; }

        public int ndias { get; set; }

        public DateTime dhData_Execucao { get; set; }

        public DateTime dhDatEmissao { get; set; }

        public decimal acumulado { get; set; }

        public string teDocTipo { get; set; }

        public DateTime dhDatVencimento { get; set; }

        public decimal moValor { get; set; }

        public decimal moLiquido { get; set; }

        public int inEntidade { get; set; }

        public decimal moPendente { get; set; }

        public int inDocNumero { get; set; }
    }
}
