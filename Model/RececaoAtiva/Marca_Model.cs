/*
 * Holds a vehicle brand as an id and a designation.
 */
namespace Model.RececaoAtiva
{
    public class Marca_Model
    {
        public int Id { get; set; }
        public string Designacao { get; set; }
    }
}
