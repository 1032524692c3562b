/*
 * For one incident type, links a state, a flow number and a user group.
 */
namespace Model.Devolucoes
{
    public class tbWeb_DEstadosIncidenciaFlow_Model
    {
        public int Id { get; set; }

        public int Estado { get; set; }

        public int TipoIncidencia { get; set; }

        public int Flow { get; set; }

        public int GrupoUtilizador { get; set; }
    }
}
