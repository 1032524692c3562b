/*
 * Plain result rows: today's balances in MXN and USD, plus LQ_ rows holding a decimal Cantidad
 * grouped by Moneda, TipoCuenta, Cartera or Cliente.
 */
namespace Logic.Models
{
    public class SaldosDiaHoy
    {
        public double SaldoMXN { get; set; }
        public double SaldoUSD { get; set; }
    }

    /// <summary>
    /// LiquityAndCashFlow has no members.
    /// </summary>
    public class LiquityAndCashFlow
    {
    }

    public class LQ_Banco
    {
        public string? Moneda { get; set; }
        public string? TipoCuenta { get; set; }
        public decimal Cantidad { get; set; }
    }

    public class LQ_Deuda
    {
        public string? Cartera { get; set; }
        public string? Moneda { get; set; }
        /// <summary>
        /// TipoCambio is text here, and Cantidad is decimal, unlike the double balances in
        /// SaldosDiaHoy.
        /// </summary>
        public string? TipoCambio { get; set; }
        public decimal Cantidad { get; set; }
    }

    public class LQ_Cartera
    {
        public string? Cliente { get; set; }
        public string? TipoCambio { get; set; }
        public decimal Cantidad { get; set; }
    }
}
