/*
 * An article's id and description with its count of incidents.
 */
namespace Model.Devolucoes
{
    public class IncidenciasTopArtigosModel
    {
        public int IdArtigo { get; set; }

        public string DescricaoArtigo { get; set; }

        public int Incidencias { get; set; }
    }
}
