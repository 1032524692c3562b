/*
 * Carries one document header: number, type, state, service type, client, date, expedition,
 * category, operator, and the counts of pieces to collect and already collected.
 */
using System;

namespace Dal.MonitorGS.Model
{
    public class CabecalhosGuiasModel
    {
        public int NumeroDocumento { get; set; }

        public string TipoDocumento { get; set; }

        public Int32 Estado { get; set; }

        public Int32 TipoServicos { get; set; }

        public string NomeCliente { get; set; }

        public DateTime Data { get; set; }

        public string Expedicao { get; set; }

        public string Categoria { get; set; }

        public string NomeOperador { get; set; }

        public Int32 TotalPecasRecolher { get; set; }

        public Int32 TotalPecasRecolhidas { get; set; }
    }
}
