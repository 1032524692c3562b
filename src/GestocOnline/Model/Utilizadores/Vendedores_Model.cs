/*
 * Pairs an IdVendedor with a Nome as unvalidated auto-properties.
 */
namespace Logic.GestocOnline.Model.Utilizadores
{
    public class Vendedores_Model
    {
        public int IdVendedor { get; set; }
        public string Nome { get; set; }
               
    }
}
