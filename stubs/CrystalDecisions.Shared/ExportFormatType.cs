// Stands in for Crystal Reports' CrystalDecisions.Shared (not served): tbVendas_Cabecalhos_Logic imports the
// namespace; the report export format is the one type of it that the code names.
namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        PortableDocFormat = 5
    }
}
