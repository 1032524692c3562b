/*
 * Holds data for a check-up document beyond its header and lines: workshop and client contacts,
 * brand and model apart and combined, a recommended service with its month and year, and a belt
 * replacement kilometre value with its date.
 */
using System;
using System.Collections.Generic;

namespace Model.RececaoAtiva
{
    public class DocumentoCheckUpExtra_Model
    {
        public string NomeOficina { get; set; }
        public string TelefoneOficina { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public string MarcaModelo { get; set; }
        public string NomeCliente { get; set; }
        public string TelefoneCliente { get; set; }
        public string EmailCliente { get; set; }
        public int RevisaoRecomendada { get; set; }
        public DateTime RRMesAno { get; set; }
        public int SubstituirCorreiaDistKm { get; set; }
        public DateTime SCDKMesAno { get; set; }
    }
}
