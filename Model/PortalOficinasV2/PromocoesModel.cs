/*
 * Holds one promotion with its description, start and end of validity and a list of file names.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalOficinasV2
{
    public class PromocoesModel
    {
        public int Id { get; set; }

        public string Descricao { get; set; }

        public DateTime DataInicio { get; set; }

        public DateTime DataFim { get; set; }

        public List<string> nmFicheiros { get; set; }
    }
}
