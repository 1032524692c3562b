/*
 * Holds one file attached to a budget: id, file name and designation.
 */
using System;

namespace Model.PortalOficinasV2
{
    public class OrcamentoFicheiroModel
    {
        public int Id { get; set; }

        public string Ficheiro { get; set; }

        public string Designacao { get; set; }
    }
}
