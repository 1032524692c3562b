/*
 * Holds an id, a name and a decimal total. It has the same three properties as
 * PendentesFornecedores_Model.
 */
namespace Logic.GestocOnline.Model.Pendentes
{
    public class PendentesClientes_Model
    {
        public int Id { get; set; }

        public string Nome { get; set; }

        public decimal Total { get; set; }
    }
}
