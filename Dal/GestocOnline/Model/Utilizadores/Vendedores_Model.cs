/*
 * Holds a number (byNumero) and a name (teNome), with no behaviour.
 */
namespace Dal.GestocOnline.Model.Utilizadores
{
    public class Vendedores_Model
    {
        public int byNumero { get; set; }

        public string teNome { get; set; }
    }
}
