/*
 * Holds a document type, a number and a short byArmazem, where the purchase counterpart uses int.
 */
using System;

namespace Model.Zensazo
{
    public class VendasCabecalhos_Simplificado_Model
    {
        public short byArmazem { get; set; }

        public int inDocumento_Numero { get; set; }

        public string teDocumento_Tipo { get; set; }
    }
}
