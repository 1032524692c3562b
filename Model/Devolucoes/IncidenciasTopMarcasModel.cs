/*
 * A brand's id and description with its count of incidents.
 */
namespace Model.Devolucoes
{
    public class IncidenciasTopMarcasModel
    {
        public int IdMarca { get; set; }

        public string DescricaoMarca { get; set; }

        public int Incidencias { get; set; }
    }
}
