/*
 * Assigns an Amount in a given Moneda from an Xml record to one Id_SegmentoNegocio and
 * id_UnidadNegocio. It has the same members as CtrlXmlAppoinment.
 */
namespace Logic.Models.Finance
{
    public class CtrlXmlApportionment : BaseModel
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
