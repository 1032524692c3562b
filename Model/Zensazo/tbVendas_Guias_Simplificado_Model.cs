/*
 * Identifies a guide by type and number, with entry and exit flags; it is plain data.
 */
using System;

namespace Model.Zensazo
{
    public class tbVendas_Guias_Simplificado_Model
    {
        public int inGuia_Numero { get; set; }

        public bool loGuia_Entrada { get; set; }

        public bool loGuia_Saida { get; set; }

        public string teGuia_Tipo { get; set; }
    }
}
