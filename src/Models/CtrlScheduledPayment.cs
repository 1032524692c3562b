/*
 * Scheduled payment row that ties a Debt (Debt_Id) and an Xml record to a payment period and a
 * ScheduledDate. It carries the provider, RFC, currency, bank and total fields alongside, plus
 * flags such as IsRequisition, OffTime and IsSelected.
 */
using System;

namespace Logic.Models
{
    public class CtrlScheduledPayment : BaseModel
    {
        public int CtrlScheduledPayment_ID { get; set; }
        public int Debt_Id { get; set; }
        public int Xml_Id { get; set; }
        public int ScheduledPayment_ID { get; set; }
        /// <summary>
        /// Discount is a single stored amount. Nothing here subtracts it from TotalMXN or TotalUSD.
        /// </summary>
        public double Discount { get; set; }
        public DateTime ScheduledDate { get; set; }
        public bool IsSynContpaq {get; set; }
        public bool IsRequisition { get; set; }
        public int PeriodPayment_ID { get; set; }
        public bool OffTime { get; set; }
        public string? ConceptCustom { get; set; }
        public string? segmentoNegocio { get; set; }
        public string? UsuarioAutoriza { get; set; }
        public DateTime DateFactura { get; set; }
        public string? ProviderName { get; set; }
        public bool IsForeign { get; set; }
        public string? RFC { get; set; }
        public string? Moneda { get; set; }
        /// <summary>
        /// Bank data comes as two pairs, BankName with Clabe and BankNameUSD with ClabeUSD. No
        /// member here chooses between them.
        /// </summary>
        public string? BankName { get; set; }
        public string? Clabe{ get; set; }
        public string? BankNameUSD { get; set; }
        public string? ClabeUSD { get; set; }
        public string? Folio { get; set; }
        public double TotalMXN { get; set; }
        public double TotalUSD { get; set; }
        public string? PaymentConcept { get; set; }
        public string? UUID { get; set; }
        public int GroupFile_ID { get; set; }
        public bool IsAduanal { get; set; }
        public bool IsServicios { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// IsXML and IsPDF are typed int, while the other Is- members are bool.
        /// </summary>
        public int IsXML { get; set; }
        public int IsPDF { get; set; }
        public bool IsFacturaProductor { get; set; }
    }
}
