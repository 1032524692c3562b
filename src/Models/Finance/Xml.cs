/*
 * Header data of an XML document: date, Folio, UUID, provider and receptor RFC, totals, taxes and
 * MetodoPago. It also holds names for two stored files and its ConceptsXml lines.
 */
using Logic.Models;
using System;
using System.Collections.Generic;

namespace Logic.Models.Finance
{
    public class Xml : BaseModel
    {
        public int Xml_Id { get; set; }
        /// <summary>
        /// DateFactura is nullable here, while Debt and CtrlScheduledPayment keep it non-null.
        /// </summary>
        public DateTime? DateFactura { get; set; }
        public string? Folio { get; set; }
        public double TotalMXN { get; set; }
        public double TotalUSD { get; set; }
        public double Bonus { get; set; }
        public string? PaymentConcept { get; set; }
        public string? ProviderName { get; set; }
        public string? ProviderRFC { get; set; }
        public string? ReceptorRFC { get; set; }
        public string? Moneda { get; set; }
        public string? UUID { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsImport { get; set; }
        public bool IsDetermined { get; set; }
        public bool IsFacturaProductor { get; set; }

        public int GroupFile_ID { get; set; }

        public double TotalRetenciones { get; set; }
        public double TotalImpuestosTransladados { get; set; }
        public double TasaCuota { get; set; }
        public string? MetodoPago { get; set; }

        /// <summary>
        /// FileName, Extension and OriginalName describe the first file. The members ending in 2
        /// describe a second one.
        /// </summary>
        public string? FileName { get; set; }
        public string? Extension { get; set; }
        public string? OriginalName { get; set; }

        public string? FileName2 { get; set; }
        public string? Extension2 { get; set; }
        public string? OriginalName2 { get; set; }

        /// <summary>
        /// Recomputed on each read by prefixing FileName with a backslash: a FileName of a.xml
        /// gives \a.xml, and a null FileName gives only the backslash. The second file has no such
        /// member.
        /// </summary>
        public string RelativePath => "\\" + this.FileName;

        public List<ConceptosXml> ConceptsXml { get; set; }
    }
}
