/*
 * Pairs a purchase document type and number with an extra int, inNumero_Giaf.
 */
using System;

namespace Model.Zensazo
{
    public class ComprasCabecalhosNrGiafModel
    {
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public int inNumero_Giaf { get; set; }
    }
}
