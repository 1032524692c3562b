/*
 * One concept line of an Xml record (Xml_Id): Cantidad, ValorUnitario, ClaveProdServ and
 * description, with totals in both currencies. Xml.ConceptsXml holds a list of these.
 */
namespace Logic.Models.Finance
{
    public class ConceptosXml : BaseModel
    {
        public int ConceptoXml_Id { get; set; }
        public double Cantidad { get; set; }
        public double TotalUSD { get; set; }
        public double TotalMXN { get; set; }
        public string? ClaveProdServ { get; set; }
        public string? Description { get; set; }        
        public double ValorUnitario { get; set; }
        public int ctrlProductoConcepto_Id { get; set; }
        public int Xml_Id { get; set; }
    }
}
