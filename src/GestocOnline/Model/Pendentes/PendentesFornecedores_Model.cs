/*
 * Holds an id, a name and a decimal total per entry. It is the same shape as
 * PendentesClientes_Model but a distinct type.
 */
namespace Logic.GestocOnline.Model.Pendentes
{
    public class PendentesFornecedores_Model
    {
        public int Id { get; set; }

        public string Nome { get; set; }

        public decimal Total { get; set; }
    }
}
