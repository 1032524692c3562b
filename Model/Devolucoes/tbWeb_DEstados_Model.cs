/*
 * A state's id and description, and whether it is operational.
 */
namespace Model.Devolucoes
{
    public class tbWeb_DEstados_Model
    {
        public int Id { get; set; }

        public string Descricao { get; set; }

        public bool Operacional { get; set; }
    }
}
