/*
 * Links a state to a user group, with its own id.
 */
namespace Model.Devolucoes
{
    public class tbWeb_DEstadosGruposUtilizadores_Model
    {
        public int Id { get; set; }

        public int Estado { get; set; }

        public int GrupoUtilizador { get; set; }
    }
}
