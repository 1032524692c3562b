/*
 * Holds one purchase document's type, number, issue date, supplier id and name, and a decimal net
 * unit price, with no logic.
 */
using System;

namespace Model.Zensazo
{
    public class ComprasDocMaisRecenteModel
    {
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public DateTime dhData_Emissao { get; set; }
        public int inFornecedor { get; set; }
        public string teNome { get; set; }
        public decimal moPreco_Unitario_Liquido { get; set; }
    }
}
