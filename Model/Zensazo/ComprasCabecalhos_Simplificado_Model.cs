/*
 * Holds a document number, a type and an int byArmazem; VendasCabecalhos_Simplificado_Model uses
 * short for byArmazem.
 */
using System;

namespace Model.Zensazo
{
    public class ComprasCabecalhos_Simplificado_Model
    {
        public int inDocumento_Numero { get; set; }
        public int byArmazem { get; set; }
        public string teDocumento_Tipo { get; set; }
    }
}
