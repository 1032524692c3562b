/*
 * Holds a postal code as an id and a designation text.
 */
namespace Model.RececaoAtiva
{
    public class CodigoPostal_Model
    {
        public int Id { get; set; }
        public string Designacao { get; set; }
    }
}
