/*
 * Holds a sales document's type, number and issue date with a double quantity and a decimal
 * discounted unit price.
 */
using System;

namespace Model.Zensazo
{
    public class VendasDocMaisRecenteModel
    {
        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public DateTime dhData_Emissao { get; set; }

        public double nuQuantidade { get; set; }

        public decimal moPreco_Unitario_Descontado { get; set; }
    }
}
