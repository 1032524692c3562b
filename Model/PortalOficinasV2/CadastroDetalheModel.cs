/*
 * Holds one numbered line of a record: reference, designation, quantity and line total.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class CadastroDetalheModel
    {
        public int Linha { get; set; }

        public string Referencia { get; set; }

        public string Designacao { get; set; }

        public decimal Quantidade { get; set; }

        public decimal Total { get; set; }
    }
}
