/*
 * Assigns an Amount in a given Moneda from an Xml record to a segment (Id_SegmentoNegocio) and an
 * id_UnidadNegocio, keyed by CtrlApportionment_ID.
 */
namespace Logic.Models.Finance
{
    public class CtrlXmlAppoinment : BaseModel
    {
        public int CtrlApportionment_ID { get; set; }
        public int Xml_Id { get; set; }
        public int Id_SegmentoNegocio { get; set; }
        public string? segmentoNegocio { get; set; }
        public int id_UnidadNegocio { get; set; }
        public double Amount { get; set; }
        public string? Moneda { get; set; }
    }
}
