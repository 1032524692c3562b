/*
 * A state as used by one incident type, with its description.
 */
namespace Model.Devolucoes
{
    public class tbWeb_DEstadosIncidencia_Model
    {
        public int Id { get; set; }

        public int Estado { get; set; }

        public int TipoIncidencia { get; set; }

        public string DescricaoEstado { get; set; }
    }
}
