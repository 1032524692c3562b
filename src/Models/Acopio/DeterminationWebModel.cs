/*
 * Carries a determination request from the web: beneficiary, folio numbers, target id and a delete
 * flag.
 */
using System.Collections.Generic;

namespace Logic.Models.Acopio
{
    public class DeterminationWebModel
    {
        public string beneficiario { get; set; }
        public List<int> folios_nombres { get; set; }
        public int id_determinacion { get; set; }
        public bool ShouldDelete { get; set; }
    }
}
