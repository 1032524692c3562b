/*
 * Pending document row: type and number, execution, issue and due dates, description, three
 * amounts, customer and entity ids, an accumulated figure, a day count and a total record count.
 */
using System;

namespace Logic.GestocOnline.Model.Pendentes
{
    public class GuiasPendentes_Model
    {
        public string DocTipo { get; set; }

        public int NumeroDocumento { get; set; }

        public DateTime DataExecucao { get; set; }

        public DateTime DataEmissao { get; set; }

        /// <summary>
        /// Dates are non-nullable, so a missing date reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DataVencimento { get; set; }

        public string Descricao { get; set; }

        public decimal Valor { get; set; }

        public decimal ValorLiquido { get; set; }

        public decimal ValorPendente { get; set; }

        public int IdCliente { get; set; }

        public int IdEntidade { get; set; }

        /// <summary>
        /// Acumulado and Ndias are stored values. Nothing here computes them from the dates or
        /// amounts.
        /// </summary>
        public decimal Acumulado { get; set; }

        public int Ndias { get; set; }

        public int TotalRegistos { get; set; }

    }
}
