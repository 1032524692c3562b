/*
 * Holds one client's pending document from CONTPAQ, with currency, exchange rate, totals, service
 * type and wallet id.
 */
namespace Logic.Models.CONTPAQ
{
    public class ClientDebt
    {
        public int CIDDOCUMENTO { get; set; }
        public string CRAZONSOCIAL { get; set; }
        public string CRFC { get; set; }
        public string CIDMONEDA { get; set; }
        public double TOTAL { get; set; }
        public double TIPOCAMBIO { get; set; }

        /// <summary>
        /// Shows an exchange rate of zero as an empty string, so a value of 17.5 prints as "17.5"
        /// and 0 prints as blank.
        /// </summary>
        public string TipoCambioStr => TIPOCAMBIO == 0 ? string.Empty : TIPOCAMBIO.ToString();

        public double PENDING { get; set; }
        public double PendingTotal { get; set; }
        public string SERVICETYPE { get; set; } = null;
        public int Wallet_ID { get; set; }
    }
}
