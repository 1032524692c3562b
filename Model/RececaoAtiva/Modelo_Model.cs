/*
 * Holds a vehicle model as id and designation, tied to a brand by IdMarca.
 */
namespace Model.RececaoAtiva
{
    public class Modelo_Model
    {
        public int Id { get; set; }
        public int IdMarca { get; set; }
        public string Designacao { get; set; }
    }
}
