/*
 * Identifies an order by type and number, with separate entry and exit flags; it is plain data.
 */
using System;

namespace Model.Zensazo
{
    public class tbVendas_Encomendas_Simplificado_Model
    {
        public int inEncomenda_Numero { get; set; }

        public bool loEncomenda_Entrada { get; set; }

        public bool loEncomenda_Saida { get; set; }

        public string teEncomenda_Tipo { get; set; }
    }
}
